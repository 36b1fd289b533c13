/*
 * Holds GameObjects in an array of slots that grows on demand. Add fills the first null slot and
 * grows the array by two when none is free; existing entries keep their indexes. Get and Set index
 * the array directly, and contains matches by object name.
 */
using UnityEngine;
public class CustomLL{
	
	private GameObject[] slots = new GameObject[0];
	
	public CustomLL(int size){
		
		fixSize(size);
		
	}
	
	private bool checkUpToSize(int i){
		
		if(slots.Length >= i){
			
			return true;
			
		}
		
		return false;
		
	}
	
	public int getSize(){
		
		return slots.Length;
		
	}
	
	/// <summary>
	/// Returns the first null slot, or -1. A slot cleared with Set(null, i) gets reused.
	/// </summary>
	private int getFreePos(){
		
		for(int i = 0; i < slots.Length; i ++){
			if(slots[i] == null){
				
				return i;
				
			}
		}
		
		return -1;
		
	}
	
	/// <summary>
	/// Old entries are copied to the same indexes, and the added slots start as null.
	/// </summary>
	private void fixSize(int size){
		
		if(slots.Length!= size){
			
			GameObject[] newArray = new GameObject[size];
			
			for(int i = 0; i < slots.Length; i ++){
				
				newArray[i] = slots[i];
				
			}
			
			slots = newArray;
			
		}
		
	}
	
	public void Add(GameObject o){
		
		
		int freePosition = getFreePos(); 
		
		if(freePosition != -1){
			
			Set(o, freePosition);
			
		}else{
			
			// Example: when all 3 slots are full, the array grows to 5 and the object goes into
			// index 3.
			fixSize(getSize()+2);
			
			freePosition = getFreePos();
			if(freePosition != -1){
				
				Set(o, freePosition);
				
			}
			
		}
		
	}
	
	public GameObject Get(int ptr){
		
		// No bounds check: an index outside 0 to getSize()-1 throws IndexOutOfRangeException.
		return slots[ptr];
		
	}

	public bool contains(string objectName){
		foreach(GameObject g in slots){
			if(g != null){
				
				if(g.name.Equals(objectName)){
					return true;
				}
			}
		}

		return false;
	}
	
	public void Set(GameObject o, int ptr){
		
		slots[ptr] = o;
		
	}
	
}
