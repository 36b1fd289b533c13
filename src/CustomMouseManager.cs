/*
 * Counts finished mouse clicks and keeps a running total of clicks across levels, updated by
 * repeated progress calls. Every 501 calls, the total is rebuilt from the level data of levels 1
 * to 35. CanClickOnObject blocks clicks while UI controls are visible, an object is being dragged
 * or the numerical keyboard is open.
 */
using UnityEngine;

public class CustomMouseManager {
	
	private static bool clickDown;
	
	private static int _recalculateTimer;

	public static int clickAmount = 0;
	
	public static int ClickAmount {
		get {
			return clickAmount;
		}

		set {
			clickAmount = value;
		}
	}
	
	private static int _totalClickAmount;
	public static int TotalClickAmount{
		
		get{
			
			// Never returns a negative total. A negative value is reset to 0 when read.
			if(_totalClickAmount < 0){
				_totalClickAmount = 0;
			}
			
			return _totalClickAmount;
			
		}
		
		set{
			
			_totalClickAmount  = value;
			
		}
		
	}
	
	public static GameObject objectInDrag = null;
	
	public static void progress(){
		
		_recalculateTimer --;
		// The timer starts at 0, so the first call rebuilds the total at once. After the reset to
		// 500, the next rebuild comes 501 calls later.
		if(_recalculateTimer < 0){
			_recalculateTimer = 500;
			_totalClickAmount = 0;
			for(int i = 1; i <= 35; i ++){
				int levelClickAmount = LevelHandler.getHandler().getLevelData(i, "levelCompletetion");
				// Values of zero or less are skipped.
				if(levelClickAmount > 0){
					_totalClickAmount += levelClickAmount;
				}
			}
		}
		
		if(Input.GetMouseButton(0)){
			
			clickDown = true;
			
		}else{	
			
			// A click counts on the first call after the button is released. A press held over
			// many calls still adds one click, and none while UI controls are visible.
			if(clickDown){
				
				clickDown = false;
				if(!MonoSingletonPersistent<InterfaceHandler>.GetInstance().UIControllsVisible){
					clickAmount ++;
				}
			}
			
		}
		
	}
	
	public static bool CanClickOnObject(){
		
		if(MonoSingletonPersistent<InterfaceHandler>.GetInstance().UIControllsVisible){
			return false;
		}
		
		if(objectInDrag != null){
			return false;
		}

		if(NumericalKeyboard.opened){
			return false;
		}

		return true;
		
	}
	
	
}
