using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One player's piece, money and cells.
/// </summary>
public class PlayerControl : MonoBehaviour
{
    public int playerId;
    public int money;
    public bool isOut;
    //还要在监狱等的回合
    public int outPrsionNum;
    public bool haveYellowOutPrsionCard;
    public bool haveBlueOutPrsionCard;
    public List<CellControl> haveCardsList = new List<CellControl>();
    public int positionIndex;

    public void setPosition(int index)
    {
        positionIndex = index;
        setDragMapPosition();
    }

    /// <summary>
    /// Moves num cells on, wrapping at the board's end.
    /// </summary>
    public void addPosition(int num)
    {
        setPosition((positionIndex + num) % GameControl.instance.cellControlList.Count);
    }

    public void setDragMapPosition()
    {
        transform.position = GameControl.instance.cellControlList[positionIndex].transform.position;
    }

    public void setCameraPosition()
    {
        Transform cameraTransform = Camera.main.transform;
        cameraTransform.position = new Vector3(transform.position.x, transform.position.y, cameraTransform.position.z);
    }

    /// <summary>
    /// Chapels: the levels 1 to 3 of the build cells, summed.
    /// </summary>
    public int getChapelNum()
    {
        int num = 0;
        foreach (CellControl cell in haveCardsList)
        {
            if (cell.cellData.type == CellType.build && cell.bean.buildLv < 4)
            {
                num += cell.bean.buildLv;
            }
        }
        return num;
    }

    /// <summary>
    /// Centers: the build cells at level 4.
    /// </summary>
    public int getCenterNum()
    {
        return haveCardsList.FindAll(cell => cell.cellData.type == CellType.build && cell.bean.buildLv == 4).Count;
    }

    public int getGrayNum()
    {
        return haveCardsList.FindAll(cell => cell.cellData.type == CellType.gray).Count;
    }

    public int getYellowNum()
    {
        return haveCardsList.FindAll(cell => cell.cellData.type == CellType.yellow).Count;
    }
}
