/**************************************************
 * MyTools 
 * 本脚本负责创建游戏中所有会使用最频繁的功能函数
**************************************************/
using UnityEngine;
using System.Collections.Generic;//使用List<>模块

/// <summary>
/// 任何脚本使用方法：
/// MyTools.loadTxt(fileName);
/// MyTools.splitTxt(txt);
/// </summary>
public class MyTools
{
	private static string text = string.Empty;

	public MyTools()
	{

	}

	///动态加载txt文件
	public static string loadTxt(string fileName)
	{
		string result = string.Empty; //return的值

		//【1】创建和TextAsset相关的实例
		string textPath = "Data/" + fileName;   // fileName是你文件的名字
		// Resources.Load takes a path relative to a Resources folder with no extension, so
		// fileName "map" loads Resources/Data/map.txt as a TextAsset.
		TextAsset textasset = (TextAsset)Resources.Load(textPath,
														typeof(TextAsset));

		//【3】读取文件
		result = textasset.text.Trim();

		//【4】调试语句
		Debug.Log("fileName=/Resources/Data/" + fileName + ".txt 内部读取完毕");

		//【5】返回语句
		return (result);
	}

	///按行分割
	public static string[] splitTxt(string txt)
	{
		// Trimming first drops the trailing newline, so no empty last entry appears; splitting on
		// '\n' alone leaves any '\r' at line ends.
		return txt.Trim().Split('\n'); //返回语句
	}
}
