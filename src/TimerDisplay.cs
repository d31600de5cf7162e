/*
 * Unity component whose Start and Update callbacks contain no statements.
 */
using UnityEngine;

public class TimerDisplay : MonoBehaviour 
{
	private void Start () 
	{
		
	}
	
	private void Update () 
	{
		
	}
}
