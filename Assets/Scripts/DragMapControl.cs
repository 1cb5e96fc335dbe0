/*
 * Lets the map be dragged with the mouse, but only while GameControl exists and no move or card
 * roll is in progress. The point grabbed stays under the cursor, and the map is kept within a
 * fixed box around the camera. After each drag step every player updates its drag position.
 */
using UnityEngine;

public class DragMapControl : MonoBehaviour
{
    public Camera mCamera;

    private Vector3 _mapPositionScreen;
    private Vector3 _mousePositionWorld;
    private Vector3 _vec3Offset;

    /// <summary>
    /// Records the world-space offset between map and cursor at the map's screen depth, so the map
    /// does not jump to the cursor when dragging starts.
    /// </summary>
    void OnMouseDown()
    {
        if (!GameControl.instance || !GameControl.isMoveDone || !GameControl.isRollDone)
        {
            return;
        }
        _mapPositionScreen = mCamera.WorldToScreenPoint(transform.position);
        _mousePositionWorld = mCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, _mapPositionScreen.z));
        _vec3Offset = transform.position - _mousePositionWorld;
    }
    void OnMouseDrag()
    {
        if (!GameControl.instance || !GameControl.isMoveDone || !GameControl.isRollDone)
        {
            return;
        }
        transform.position = mCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, _mapPositionScreen.z)) + _vec3Offset;
        // Clamps the map to 10 units either side of the camera in x and 7 in y.
        if (transform.position.x > mCamera.transform.position.x + 10)
        {
            transform.position = new Vector3(mCamera.transform.position.x + 10, transform.position.y, transform.position.z);
        }
        if (transform.position.x < mCamera.transform.position.x + -10)
        {
            transform.position = new Vector3(mCamera.transform.position.x + -10, transform.position.y, transform.position.z);
        }
        if (transform.position.y > mCamera.transform.position.y + 7)
        {
            transform.position = new Vector3(transform.position.x, mCamera.transform.position.y + 7, transform.position.z);
        }
        if (transform.position.y < mCamera.transform.position.y + -7)
        {
            transform.position = new Vector3(transform.position.x, mCamera.transform.position.y + -7, transform.position.z);
        }
        for (int i = 0; i < GameControl.instance.playerList.Count; ++i)
        {
            GameControl.instance.playerList[i].setDragMapPosition();
        }
    }
	
}
