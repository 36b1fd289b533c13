/*
 * Checks every 10 physics steps and enables the cheese's Predmet once heverState is 9; nothing
 * here disables it again.
 */
using UnityEngine;

public class Lvl10CheeseScript : MonoBehaviour
{

    private Predmet _pred;
    public int checkTimer = 10;

    private void Start () 
	{
        _pred = this.gameObject.GetComponent<Predmet>();
	}
	
	private void FixedUpdate ()
	{
        checkTimer--;

        if(checkTimer <= 0)
        {
            checkTimer = 10;

            if(LevelHandler.getHandler().getLevelData("heverState") == 9)
            {
                if(!_pred.enabled)
                {
                     _pred.enabled = true;
                }
            }
        }
	}
}
