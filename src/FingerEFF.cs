/*
 * Spawns two touch effects under FatherTf on each press and moves the second one with the pointer
 * while the button is held.
 */
using UnityEngine;

public class FingerEFF : MonoBehaviour
{
	public Transform FatherTf ;
	public GameObject touchEff1;
	public GameObject touchEff2;
	private bool touchingScreen = false;
	private float x ;
	private float y;
	private Vector3 mousePositionOnScreen ;
	private Vector3 mousePositionInWorld ;
	private GameObject Eff ;
	private GameObject Eff2 ;
		
	
	void Update()
	{
		if (Input.GetMouseButtonDown(0)) 
		{			
					// Each press makes new instances; Eff and Eff2 track only the newest pair.
					Eff = (GameObject)Instantiate(touchEff1);
					Eff2 = (GameObject)Instantiate(touchEff2);
					Eff.transform.SetParent(FatherTf);
					Eff2.transform.SetParent(FatherTf);
					mousePositionOnScreen = Input.mousePosition ;
					// A fixed z gives ScreenToWorldPoint the distance from the camera it needs.
					mousePositionOnScreen.z = -1.7f ;
					mousePositionInWorld = Camera.main.ScreenToWorldPoint(mousePositionOnScreen);
					// The world point is assigned as a position local to FatherTf.
					Eff.transform.localPosition = mousePositionInWorld;
					Eff2.transform.localPosition = mousePositionInWorld;
		}
		
		if(Input.GetMouseButton(0) && Eff2 != null)
		{
					mousePositionOnScreen = Input.mousePosition ;
					mousePositionOnScreen.z = -1.7f;
					mousePositionInWorld = Camera.main.ScreenToWorldPoint(mousePositionOnScreen);
					Eff2.transform.localPosition = mousePositionInWorld;
		}
	}
}
