/*
 * Holds move and scale tween references and an effect object for a free-spin count label.
 */
using UnityEngine;

public class FreeSpinNumLable_pre : MonoBehaviour
{
	public TweenPosition TPMove ;
	public TweenScale TPScale ;
	public GameObject Eff ;
	
	public void SetFreeSpinNumLableEff(bool PlayEff)
	{
		
	}
}
