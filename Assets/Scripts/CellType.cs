/*
 * Lists the kinds of cell a board square can be.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public enum CellType {
	none,build,
	providence,//神通
	bishopsStoreHouse,//主教仓库
	gotoPrison,
	getBankPrice,
	gray,
	yellow,
	start,
	bank
}
