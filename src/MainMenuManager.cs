/*
 * Drives the main menu scene. Start shows the main menu on first entry, or, when returning from a
 * game, reports the multiplayer result and shows the summary screen. ChangeMenu and Back move
 * between menu ids through the camera manager and the event dispatcher, keeping a five-entry
 * history in prev with the newest id at prev[4].
 */
using UnityEngine;

public class MainMenuManager : MonoBehaviour {
	public GameObject StartPoint;
	public GameObject MainMenu;
	
	private static MainMenuManager _instance;
	public static MainMenuManager instance {
		get { return _instance; }
	}

	public int currentId;
	int[] prev = new int[5];

	void Awake()
	{
		_instance = this;
	}

	void Start()
	{
		// summary is static, so it stays 1 across scene loads after the first visit.
		if(EventDispatcherMainMenu.summary == 0)
		{
			LoadMainMenu();
			EventDispatcherMainMenu.summary = 1;
		}
		else
		{
			/// INFORM SKILLZ OF SCORE
            if (STARTGAME.GameMode == STARTGAME.GAME_MODES.MULTIPLAYER)
            {
                //set the score if success
                if (STARTGAME.GameAborted) //fail
                {
                    STARTGAME.GameAborted = false;
                    LGSkillzWrapper.Abort();
                }
                else
                {
                    // The score reported is the last score kept in PlayerPreferences.
                    LGSkillzWrapper.EndGame(PlayerPreferences.lastScore);
                }
            }
			LoadSummaryScreen();
		}
		CarInMainMenu.instance.ResetAllCars();
	}

	void ZeroPrev()
	{
		for(int i = 0; i < 5; ++i)
			prev[i] = 0;
	}

	public void GoToStore()
	{
		CarInMainMenu.instance.ResetAllCars();
		CarInMainMenu.instance.Reset();
		ItemSelector.ResetPrice();
		MainMenuManager.instance.Back();
		MainMenuManager.instance.ChangeMenu(2);
	}

	public void LoadMainMenu()
	{
		ZeroPrev();

		CameraManager.instance.SetupForMainMenu();
	}

	public void LoadSummaryScreen()
	{
		ZeroPrev();

		CameraManager.instance.SetupForSummaryScreen();

		// The summary screen is menu id 3.
		currentId = 3;
	}

	public void CloseMainMenu()
	{
		MainMenu.gameObject.SetActive(false);
	}

	public void ChangeMenu(int id)
	{
		currentId = id;

		prev[0] = 0;
		// Shifts history left and appends the new id: after ChangeMenu(1) then ChangeMenu(2), prev
		// is [0,0,0,1,2].
		for(int i = 0; i < 4; ++i)
			prev[i] = prev[i + 1];
		prev[4] = id;

		CameraManager.instance.ChangeCamera(id);
		EventDispatcherMainMenu.OnShow(id);
	}

	public void Back()
	{
		// Back does nothing while on menu 4.
		if(currentId != 4)
		{
			// If the previous two entries match, it returns to menu 0 instead.
			if(prev[3] == prev[2])
				prev[3] = 0;

			currentId = prev[3];
			CameraManager.instance.ChangeCamera(prev[3]);
			EventDispatcherMainMenu.OnShow(prev[3]);

			// Shifts history right: from [0,0,0,1,2], Back goes to 1 and leaves [0,0,0,0,1];
			// prev[1] keeps its value.
			for(int i = 4; i > 1; --i)
				prev[i] = prev[i - 1];
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
