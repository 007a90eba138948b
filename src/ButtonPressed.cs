/*
 * Pointer handler that acts only on an object named RotateBtn: it stops ShowBallInfo's rotation
 * while the button is held and restarts it on release or exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class ButtonPressed : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IPointerExitHandler {
	// Update is called once per frame
	void Update () {
	
	}
    
    

 

    public void OnPointerDown(PointerEventData eventData)
    {
        if (gameObject.name == "RotateBtn")
        {
            ShowBallInfo._instance.rotateBool = false;
        }
    }


    public void OnPointerUp(PointerEventData eventData)
    {
        if (gameObject.name == "RotateBtn")
        {
            ShowBallInfo._instance.rotateBool = true;
        }
    }

    /// <summary>
    /// Exit also restarts rotation, so dragging off the button before letting go does not leave
    /// rotation stopped.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        if (gameObject.name == "RotateBtn")
        {
            ShowBallInfo._instance.rotateBool = true;
        }
   }

    private void btnBack()
    {
       
    }
   
}
