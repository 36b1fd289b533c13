/*
 * Drives a mouse that accepts only the object named "cheese" and updates its look on each
 * secUpdate. While the cheese's Predmet is enabled and active, the animated pose shows (state 0);
 * otherwise the normal pose shows (state -1). When the container holds the cheese in state 0, the
 * mouse shows the happy pose and plays a sound. It then saves a better click count for the level,
 * opens the next level, removes ads, saves preferences and disables itself.
 */
using UnityEngine;
using AdMob;

public class MouseScript : Container {

    public AudioSource happySource;

    private LevelHandler _lvlhan = LevelHandler.getHandler();
    public GameObject _cheese;
    public GameObject normal, happy, animated;

    /// <summary>
    /// -1 means waiting, 0 means the cheese is enabled and active, and 1 means the reward was
    /// given.
    /// </summary>
    int state = -1;
	
    public override bool canPutInObject(GameObject o)
    {
        if(o.name.Equals("cheese"))
        {
            return true;
        }
        return false;
    }
    public override bool canUseOnObject(GameObject o)
    {
        return false;
    }
    public override void useOnGameObject(GameObject o)
    {
    }
    public override void secUpdate()
        {
            if (_cheese == null)
            {
                // GameObject.Find returns null when no active object has that name, so the lookup
                // is retried on later calls.
                _cheese = GameObject.Find("cheese");

            }
            else
            {
                if (_cheese.GetComponent<Predmet>().enabled)
                {
                    if (_cheese.GetComponent<Predmet>().active)
                    {
                        state = 0;
                        normal.SetActive(false);
                        animated.SetActive(true);
                        happy.SetActive(false);
                    }
                    else
                    {
                        state = -1;
                        normal.SetActive(true);
                        animated.SetActive(false);
                        happy.SetActive(false);
                    }
                }
                else
                {
                    state = -1;
                    normal.SetActive(true);
                    animated.SetActive(false);
                    happy.SetActive(false);
                }
            }
            if (Contains("cheese"))
            {
                normal.SetActive(false);
                animated.SetActive(false);
                // The reward is given only for a delivery made in state 0. Setting state to 1 and
                // disabling the component at the end mark it as given.
                if (state == 0)
                {
                    state = 1;
                    happy.SetActive(true);

                    if (AudioHandler.GetInstance().SoundOn && happySource != null) happySource.Play();

                    // A stored 0 counts as no record yet; otherwise a lower click count replaces
                    // the stored one. Example: stored 12 and now 9, so TotalClickAmount loses 12
                    // and gains 9, and 9 is saved.
                    if (LevelHandler.getHandler().getLevelData("levelCompletetion") > CustomMouseManager.clickAmount || LevelHandler.getHandler().getLevelData("levelCompletetion") == 0)
                    {
                        int levelBestClickAmount = LevelHandler.getHandler().getLevelData("levelCompletetion");
                        int newBestClickAmount = CustomMouseManager.clickAmount;
                        CustomMouseManager.TotalClickAmount -= levelBestClickAmount;
                        CustomMouseManager.TotalClickAmount += newBestClickAmount;
                        var evnt = new TrackDataCheese(LevelHandler.getHandler().currentLevel, CustomMouseManager.ClickAmount, LevelHandler.getHandler().getLevelData("levelRestarts"), LevelHandler.getHandler().getLevelData("levelTimeSpent"), true);
                        Debug.Log("Sending successfull level.");
                        Tracker.GetInstance().TrackEvent(evnt);
                        LevelHandler.getHandler().appendData("levelCompletetion", CustomMouseManager.clickAmount);
                    }

                    // The next level gets a stored 0 only if it still holds -1 and its id is
                    // neither 0 nor 36.
                    int nextLevelId = LevelHandler.GetLevelId(LevelHandler.GetNextLevel(LevelHandler.getHandler().currentLevel));

                    if (nextLevelId != 0 && nextLevelId != 36 && LevelHandler.getHandler().getLevelData(nextLevelId, "levelCompletetion") == -1)
                    {
                        LevelHandler.getHandler().appendData(nextLevelId, "levelCompletetion", 0);
                    }

                    // Enables moving to the next level and counts this finish in the review
                    // prompt's tally.
                    InGameButtonsController.canGoToNextLevel = true;
                    MonoSingletonPersistent<AskForReviewController>.GetInstance().finishedLevels++;
                    AdController.GetInstance().RemoveAllAds();
                    IOHandler.SaveCurrentPreferences();
                    this.enabled = false;
                }
            }
            else if (state == -1)
            {
                normal.SetActive(true);
                animated.SetActive(false);
                happy.SetActive(false);
            }
    }
}
