/*
 * Shared shell-game state: step number, picks left, registered cans and three taken-slot flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class CanManager : MonoBehaviour {
	public  bool finished_mixing=false;
	public  int state=-1;


	public  int mixCount=9;
	
	public int initializations = 0;
	public List<Can> cans2 = new List<Can>();
	public bool[] cans = new bool[]{false,false,false};
	
}
