/*
 * Moves a ball one cell at a time across a grid read from the pixels of a map picture. Input comes
 * from on-screen arrow buttons or from device tilt. FixedUpdate lays out the GUI and turns input
 * into calls to PlayerBallTryMove, which checks the target pixel and sets the Old/New/Phase move
 * state. LateUpdate then slides the transform across the cell and calls CheckExit, which either
 * starts the exit sequence or unlocks input through ReleaseArrows. CanArrowsPress is the shared
 * lock: each move starts only while it is true and clears it. Saving runs in the SaveGameWait
 * coroutine, while Update animates the loading arrow as long as IsSavingNow is set.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerMoveScript : MonoBehaviour
{
    /// <summary>
    /// Supplies the map picture that decides which cells can be entered, plus the level and player
    /// values written by a save.
    /// </summary>
    public LoadPictureMapScript LoadPictureMapDATA;
	public GameObject DataHolder;
	/// <summary>
	/// Everything in FixedUpdate, including input, layout and the timer, runs only while this is
	/// true; ShowExitMessage clears it.
	/// </summary>
	public bool GameStarted;
    public GameObject PlayerCameraHolder;
    public GameObject PlayerCameraDirHolder;
    public Camera PlayerCamera;
    public GUITexture Button_Up;
    public GUITexture Button_Down;
    public GUITexture Button_Left;
    public GUITexture Button_Right;
	public GUITexture LevelDoneMessage;
    /// <summary>
    /// Input lock: cleared when a button or tilt command starts, and set back only by ReleaseArrows
    /// once the move ends or is refused.
    /// </summary>
    public bool CanArrowsPress = true;
    bool NeedMove;
    /// <summary>
    /// Old and New hold cell coordinates, with the map's Y mapped to world z; -1 until the first
    /// move.
    /// </summary>
    int OldPosX = -1;
    int OldPosY = -1;
    int NewPosX = -1;
    int NewPosY = -1;
    /// <summary>
    /// Interpolation weight from 0 at the old cell to 1 at the new one.
    /// </summary>
    float Phase = -1;
    public int GameTimeLeft;
    /// <summary>
    /// Keeps only one IncrementGameTimer wait pending, even though a new coroutine is started every
    /// fixed step.
    /// </summary>
    bool NeedIncrementGameTimer = true;
	float Save__Player_Pos_X = -1;
	float Save__Player_Pos_Y = -1;
	float Save__Player_Pos_Z = -1;
	float Save__Player_Angle_X;
	float Save__Player_Angle_Y;
	float Save__Player_Angle_Z;
	public bool CanSaveGame = true;
	public bool PlayerIsFree = true;
	public bool LevelLoadedOK;
	/// <summary>
	/// While true, Update animates the loading arrow and ignores Escape.
	/// </summary>
	public bool IsSavingNow;
	public GUITexture LoadingBox;
	public GUITexture LoadingArrow;
	public GUIText LoadingStatusText;
	/// <summary>
	/// One-shot request for Update to hide the loading box and arrow after a successful save.
	/// </summary>
	public bool NeedHideLoading;
	public GUITexture SaveButton;
	public bool GameIsContinued;
	public GUITexture GyroscopeEnabledButton;
	public Texture2D GyroscopeON;
	public Texture2D GyroscopeOFF;
	/// <summary>
	/// Starts false, so tilt is ignored until the gyroscope button is pressed.
	/// </summary>
	bool GyroscopeEnabled;

	/// <summary>
	/// Runs the save animation while a save is pending; otherwise it handles the one-shot hide and
	/// the Escape key.
	/// </summary>
	public virtual void Update()
	{
		if(IsSavingNow)
		{
			Color newCol = LoadingBox.color;
			newCol.a = 0.5f;
			LoadingBox.color = newCol;
			Color newCol_2 = LoadingArrow.color;
			// Alpha follows the arrow's height: at y = -55 it is 0.5 + 0.5·(-45/45) = 0, and at y
			// = -100 it is 0.5, so the arrow fades in as it falls.
			newCol_2.a = 0.5f + 0.5f * -(LoadingArrow.pixelInset.y + 100) / 45;
			LoadingArrow.color = newCol_2;
			Rect newPixInset = LoadingArrow.pixelInset;
			// The fall speed also depends on height: at y = -55 it is 50 + 45·45/85 ≈ 73.8 px/s,
			// slowing to 50 px/s at y = -100.
			newPixInset.y = LoadingArrow.pixelInset.y - (50 - 45 * -(LoadingArrow.pixelInset.y + 100) / 85) * Time.deltaTime;
			LoadingArrow.pixelInset = newPixInset;
			// Once the arrow reaches -100 it jumps back to -55, where its alpha is 0 again, which
			// makes the animation loop.
			if(!(LoadingArrow.pixelInset.y > -100))
			{
				Rect newPixInset_2 = LoadingArrow.pixelInset;
				newPixInset_2.y = -55;
				LoadingArrow.pixelInset = newPixInset_2;
			}
		}
		else
		{
			if(NeedHideLoading)
			{
				NeedHideLoading = false;
				Color newCol = LoadingBox.color;
				newCol.a = 0;
				LoadingBox.color = newCol;
				Color newCol_2 = LoadingArrow.color;
				newCol_2.a = 0;
				LoadingArrow.color = newCol_2;
				// The coroutine shows "Save complete." for three seconds and then clears the text.
				StartCoroutine(ClearTextAfterFewSeconds());
			}
			// Escape is checked only when no save is running, so leaving cannot cut off
			// SaveGameWait.
			if(Input.GetKeyDown(KeyCode.Escape)) Application.LoadLevel("MainMenu");
		}
	}

	public virtual IEnumerator ClearTextAfterFewSeconds()
	{
		LoadingStatusText.text = "Save complete.";
		yield return new WaitForSeconds(3);
		LoadingStatusText.text = string.Empty;
	}

	public virtual void FixedUpdate()
    {
        if(GameStarted == true)
		{
			Button_Up.enabled = true;
			Button_Down.enabled = true;
			Button_Left.enabled = true;
			Button_Right.enabled = true;
			// Scales the 1024x768 design layout uniformly by the tighter axis; at 1920x1080,
			// min(1.406, 1.875) = 1.406, so the up button's x becomes 148·1.406 ≈ 208.
			float pixelInsetMult = Mathf.Min(Screen.height / 768f, Screen.width / 1024f);
			
			// The four 128-unit arrows form a touching cross: left ends at 20+128 = 148 where up
			// and down start, and those end at 276 where right starts.
			float newX = 148 * pixelInsetMult;
            Rect newPixInset = Button_Up.pixelInset;
            newPixInset.x = newX;
			Button_Up.pixelInset = newPixInset;
			
			float newY = 264 * pixelInsetMult;
            newPixInset = Button_Up.pixelInset;
            newPixInset.y = newY;
            Button_Up.pixelInset = newPixInset;
			
			float newWidth = 128 * pixelInsetMult;
            newPixInset = Button_Up.pixelInset;
            newPixInset.width = newWidth;
            Button_Up.pixelInset = newPixInset;
			
			float newHeight = 128 * pixelInsetMult;
            newPixInset = Button_Up.pixelInset;
            newPixInset.height = newHeight;
            Button_Up.pixelInset = newPixInset;
			
			float newX_Down = 148 * pixelInsetMult;
			Rect newPixInset_Down = Button_Down.pixelInset;
			newPixInset_Down.x = newX_Down;
			Button_Down.pixelInset = newPixInset_Down;
						
			float newY_Down = 8 * pixelInsetMult;
			newPixInset_Down = Button_Down.pixelInset;
			newPixInset_Down.y = newY_Down;
			Button_Down.pixelInset = newPixInset_Down;
						
			float newWidth_Down = 128 * pixelInsetMult;
			newPixInset_Down = Button_Down.pixelInset;
			newPixInset_Down.width = newWidth_Down;
			Button_Down.pixelInset = newPixInset_Down;
						
			float newHeight_Down = 128 * pixelInsetMult;
			newPixInset_Down = Button_Down.pixelInset;
			newPixInset_Down.height = newHeight_Down;
			Button_Down.pixelInset = newPixInset_Down;
			
			float newX_Left = 20 * pixelInsetMult;
			Rect newPixInset_Left = Button_Left.pixelInset;
			newPixInset_Left.x = newX_Left;
			Button_Left.pixelInset = newPixInset_Left;
						
			float newY_Left = 136 * pixelInsetMult;
			newPixInset_Left = Button_Left.pixelInset;
			newPixInset_Left.y = newY_Left;
			Button_Left.pixelInset = newPixInset_Left;
						
			float newWidth_Left = 128 * pixelInsetMult;
			newPixInset_Left = Button_Left.pixelInset;
			newPixInset_Left.width = newWidth_Left;
			Button_Left.pixelInset = newPixInset_Left;
						
			float newHeight_Left = 128 * pixelInsetMult;
			newPixInset_Left = Button_Left.pixelInset;
			newPixInset_Left.height = newHeight_Left;
			Button_Left.pixelInset = newPixInset_Left;
			
			float newX_Right = 276 * pixelInsetMult;
			Rect newPixInset_Right = Button_Right.pixelInset;
			newPixInset_Right.x = newX_Right;
			Button_Right.pixelInset = newPixInset_Right;
						
			float newY_Right = 136 * pixelInsetMult;
			newPixInset_Right = Button_Right.pixelInset;
			newPixInset_Right.y = newY_Right;
			Button_Right.pixelInset = newPixInset_Right;
						
			float newWidth_Right = 128 * pixelInsetMult;
			newPixInset_Right = Button_Right.pixelInset;
			newPixInset_Right.width = newWidth_Right;
			Button_Right.pixelInset = newPixInset_Right;
						
			float newHeight_Right = 128 * pixelInsetMult;
			newPixInset_Right = Button_Right.pixelInset;
			newPixInset_Right.height = newHeight_Right;
			Button_Right.pixelInset = newPixInset_Right;
			
			// Negative offsets of half the width and height centre the 512x64 message on its own
			// position.
			float newX_YouAreDone = -256 * pixelInsetMult;
			Rect newPixInset_YouAreDone = LevelDoneMessage.pixelInset;
			newPixInset_YouAreDone.x = newX_YouAreDone;
			LevelDoneMessage.pixelInset = newPixInset_YouAreDone;
						
			float newY_YouAreDone = -32 * pixelInsetMult;
			newPixInset_YouAreDone = LevelDoneMessage.pixelInset;
			newPixInset_YouAreDone.y = newY_YouAreDone;
			LevelDoneMessage.pixelInset = newPixInset_YouAreDone;
						
			float newWidth_YouAreDone = 512 * pixelInsetMult;
			newPixInset_YouAreDone = LevelDoneMessage.pixelInset;
			newPixInset_YouAreDone.width = newWidth_YouAreDone;
			LevelDoneMessage.pixelInset = newPixInset_YouAreDone;
						
			float newHeight_YouAreDone = 64 * pixelInsetMult;
			newPixInset_YouAreDone = LevelDoneMessage.pixelInset;
			newPixInset_YouAreDone.height = newHeight_YouAreDone;
			LevelDoneMessage.pixelInset = newPixInset_YouAreDone;
			
			// The save and gyroscope buttons get an extra 1.6 factor on top of the screen scale.
			float newX_SaveButton = 16 * pixelInsetMult * 1.6f;
			Rect newPixInset_SaveButton = SaveButton.pixelInset;
			newPixInset_SaveButton.x = newX_SaveButton;
			SaveButton.pixelInset = newPixInset_SaveButton;
						
			float newY_SaveButton = -144 * pixelInsetMult * 1.6f;
			newPixInset_SaveButton = SaveButton.pixelInset;
			newPixInset_SaveButton.y = newY_SaveButton;
			SaveButton.pixelInset = newPixInset_SaveButton;
						
			float newWidth_SaveButton = 64 * pixelInsetMult * 1.6f;
			newPixInset_SaveButton = SaveButton.pixelInset;
			newPixInset_SaveButton.width = newWidth_SaveButton;
			SaveButton.pixelInset = newPixInset_SaveButton;
						
			float newHeight_SaveButton = 128 * pixelInsetMult * 1.6f;
			newPixInset_SaveButton = SaveButton.pixelInset;
			newPixInset_SaveButton.height = newHeight_SaveButton;
			SaveButton.pixelInset = newPixInset_SaveButton;
						
			float newX_Gyroscope = -80 * pixelInsetMult * 1.6f;
			Rect newPixInset_Gyroscope = GyroscopeEnabledButton.pixelInset;
			newPixInset_Gyroscope.x = newX_Gyroscope;
			GyroscopeEnabledButton.pixelInset = newPixInset_Gyroscope;
						
			float newY_Gyroscope = -80 * pixelInsetMult  * 1.6f;
			newPixInset_Gyroscope = GyroscopeEnabledButton.pixelInset;
			newPixInset_Gyroscope.y = newY_Gyroscope;
			GyroscopeEnabledButton.pixelInset = newPixInset_Gyroscope;
						
			float newWidth_Gyroscope = 64 * pixelInsetMult * 1.6f;
			newPixInset_Gyroscope = GyroscopeEnabledButton.pixelInset;
			newPixInset_Gyroscope.width = newWidth_Gyroscope;
			GyroscopeEnabledButton.pixelInset = newPixInset_Gyroscope;
						
			float newHeight_Gyroscope = 64 * pixelInsetMult  * 1.6f;
			newPixInset_Gyroscope = GyroscopeEnabledButton.pixelInset;
			newPixInset_Gyroscope.height = newHeight_Gyroscope;
			GyroscopeEnabledButton.pixelInset = newPixInset_Gyroscope;

            // Each check requires CanArrowsPress and clears it, so within one step only the first
            // pressed button in the order up, down, left, right, gyroscope acts.
            if(CanArrowsPress == true && Input.GetMouseButton (0) && Button_Up != null && Button_Up.texture != null && Button_Up.HitTest(Input.mousePosition))
            {
                Debug.Log("_Button_Up_");
                CanArrowsPress = false;
                PlayerBallTryMove(0, 1);
            }
            
            if(CanArrowsPress == true && Input.GetMouseButton (0) && Button_Down != null && Button_Down.texture != null && Button_Down.HitTest(Input.mousePosition))
            {
                Debug.Log("_Button_Down_");
                CanArrowsPress = false;
                PlayerBallTryMove(0, -1);
            }
            
            if(CanArrowsPress == true && Input.GetMouseButton (0) && Button_Left != null && Button_Left.texture != null && Button_Left.HitTest(Input.mousePosition))
            {
                Debug.Log("_Button_Left_");
                CanArrowsPress = false;
                PlayerBallTryMove(-1, 0);
            }
            
            if(CanArrowsPress == true && Input.GetMouseButton (0) && Button_Right != null && Button_Right.texture != null && Button_Right.HitTest(Input.mousePosition))
            {
                Debug.Log("_Button_Right_");
                CanArrowsPress = false;
                PlayerBallTryMove(1, 0);
            }
			
			if(CanArrowsPress == true && Input.GetMouseButton (0) && GyroscopeEnabledButton != null && GyroscopeEnabledButton.texture != null && GyroscopeEnabledButton.HitTest(Input.mousePosition))
			{
				Debug.Log("_SwapControlButton_");
                CanArrowsPress = false;
                // The zero offset sends the lock through the normal move path. On a cell whose red
                // is at most 10, the arrows unlock when the zero-length slide ends about a third
                // of a second later; otherwise they unlock at once.
                PlayerBallTryMove(0, 0);
				if(GyroscopeEnabled == false) {GyroscopeEnabled = true; GyroscopeEnabledButton.texture = GyroscopeON; }
				else { GyroscopeEnabled = false; GyroscopeEnabledButton.texture = GyroscopeOFF; }
			}
            
			// Acceleration is read every step, but it is used only while GyroscopeEnabled is true,
			// and tilt needs no touch.
			float gyroY_Mod = Input.acceleration.y;
			float gyroX_Mod = Input.acceleration.x;
			
			if(GyroscopeEnabled == true)
			{
				// Positive y tilt moves left in map terms although the log says right; up and down
				// take 0.4 either way.
				if(gyroY_Mod > 0.2f && CanArrowsPress == true)
				{
					Debug.Log("_Gyro_Right_");
					CanArrowsPress = false;
					PlayerBallTryMove(-1, 0);
				}
				if(gyroY_Mod < -0.2f && CanArrowsPress == true)
				{
					Debug.Log("_Gyro_Left_");
					CanArrowsPress = false;
					PlayerBallTryMove(1, 0);
				}
				if(gyroX_Mod > 0.4f && CanArrowsPress == true)
				{
					Debug.Log("_Gyro_Up_");
					CanArrowsPress = false;
					PlayerBallTryMove(0, 1);
				}
				if(gyroX_Mod < -0.4f && CanArrowsPress == true)
				{
					Debug.Log("_Gyro_Down_");
					CanArrowsPress = false;
					PlayerBallTryMove(0, -1);
				}
			}

			// The save button needs the arrow lock to be open but does not take it. Clearing
			// CanSaveGame before the coroutine starts keeps a held press from starting a second
			// save on the next step.
			if(CanArrowsPress == true && Input.GetMouseButton (0) && SaveButton != null && SaveButton.texture != null && SaveButton.HitTest(Input.mousePosition) && LevelLoadedOK && CanSaveGame)
            {
                CanSaveGame = false;
                StartCoroutine(SaveGameWait());
            }
			
			// Called every fixed step; it refreshes the time label each time, but the flag inside
			// lets only one one-second wait run at once.
			StartCoroutine(IncrementGameTimer());
		}
    }
    
    /// <summary>
    /// Slides the ball between cells after the physics step, over about a third of a second because
    /// Phase grows by three per second.
    /// </summary>
    public virtual void LateUpdate()
    {
		if(NeedMove == true)
		{
			// Linear blend: from Old (4,7) to New (5,7) at Phase 0.5 gives x = 4.5; the map's Y
			// drives world z, and world y is left alone.
			float newX = OldPosX * (1 - Phase) + NewPosX * Phase;
			transform.localPosition = new Vector3(newX, transform.localPosition.y, transform.localPosition.z);
			
			float newY = OldPosY * (1 - Phase) + NewPosY * Phase;
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, newY);
			Phase += Time.deltaTime * 3;
			if(Phase > 1)
			{
				Phase = 1;
				NeedMove = false;
				
				// Phase is clamped to 1 and the position is set again, so the ball lands exactly
				// on the new cell and not slightly past it.
				float newX_2 = OldPosX * (1 - Phase) + NewPosX * Phase;
				transform.localPosition = new Vector3(newX_2, transform.localPosition.y, transform.localPosition.z);
				
				float newY_2 = OldPosY * (1 - Phase) + NewPosY * Phase;
				transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, newY_2);

				Phase = 0;
				// The finished cell becomes the start of the next move before CheckExit, which is
				// what ends the move and unlocks input.
				OldPosX = NewPosX;
				OldPosY = NewPosY;
				CheckExit();
			}
		}
    }

    /// <summary>
    /// Tries to start a one-cell move by offset (tX, tY). It reads the pixel of the target cell: a
    /// red value of at most 10 means the cell can be entered. A blocked target unlocks input at
    /// once.
    /// </summary>
    public virtual void PlayerBallTryMove(int tX, int tY)
    {
        Debug.Log("Starting Move");
        // Flooring maps the world position to a pixel index; x gives the column and z gives the
        // row.
        int PlayerCellPosX = Mathf.FloorToInt(transform.localPosition.x);
		int PlayerCellPosY = Mathf.FloorToInt(transform.localPosition.z);
		
		// GetPixel returns float channels, and converting to Color32 puts them on a 0–255 scale,
		// which the thresholds below assume.
		Color32 MapCellColorTX = LoadPictureMapDATA.MapPicture.GetPixel(PlayerCellPosX + tX, PlayerCellPosY + tY);
		Debug.Log("CPPX: " + (PlayerCellPosX) + " CPPY: " + (PlayerCellPosY) + "MapCellColorTX.r: " + MapCellColorTX.r + "  MapCellColorTX.g: " + MapCellColorTX.g + "  MapCellColorTX.b: " + MapCellColorTX.b);
		
		if(MapCellColorTX.r <= 10)
        {
            // The start cell is taken from the current transform, so a move always starts from
            // where the ball actually stands.
            OldPosX = Mathf.FloorToInt(transform.localPosition.x);
            OldPosY = Mathf.FloorToInt(transform.localPosition.z);
            NewPosX = OldPosX + tX;
            NewPosY = OldPosY + tY;
            Phase = 0;
            NeedMove = true;
        }
        else
        {
            NeedMove = false;
			ReleaseArrows();
            Phase = 0;
        }
    }

	public virtual void ReleaseArrows()
    {
        CanArrowsPress = true;
    }
	
    /// <summary>
    /// Runs after each finished move: a pure-green cell starts the exit sequence and keeps input
    /// locked, and any other result unlocks the arrows.
    /// </summary>
    public virtual void CheckExit()
    {
		if(LevelLoadedOK == true)
		{
			int PlayerCellPosX = Mathf.FloorToInt(transform.localPosition.x);
			int PlayerCellPosY = Mathf.FloorToInt(transform.localPosition.z);
			Color32 MapCellColorTX = LoadPictureMapDATA.MapPicture.GetPixel(PlayerCellPosX, PlayerCellPosY);
			// Exit needs red under 10, green over 240 and blue under 10, so (0,255,0) exits, while
			// a cell with red 0 but green 200 can be entered without exiting.
			if(MapCellColorTX.r < 10 && MapCellColorTX.g > 240 && MapCellColorTX.b < 10) StartCoroutine(ShowExitMessage());
			else
			{
				ReleaseArrows();
			}
		}
		else
		{
			Debug.Log("Can't exit from this level because it's not loaded properly");
			ReleaseArrows();
		}
    }

	/// <summary>
	/// Ends the level: locks input, stops FixedUpdate processing, shows the exit message and, three
	/// seconds later, asks DataHolder to load the next map.
	/// </summary>
	public virtual IEnumerator ShowExitMessage()
	{
        // With DontRequireReceiver, nothing is raised if no component on DataHolder handles the
        // message.
        DataHolder.SendMessage("NeedToDestroy", SendMessageOptions.DontRequireReceiver);
		GameIsContinued = true;
		CanArrowsPress = false;
        NeedMove = false;
        Phase = 1;
		// With GameStarted false, FixedUpdate stops reading input and the timer stops counting.
		GameStarted = false;
		// Only the message's y is changed, to 0.5, which brings it into view while x and z stay as
		// they were.
		Vector3 newTransPos = LoadPictureMapDATA.ExitMessage.transform.position;
		newTransPos.y = 0.5f;
		LoadPictureMapDATA.ExitMessage.transform.position = newTransPos;
		yield return new WaitForSeconds(3f);
		if(LevelLoadedOK)
		{
			// The side counter is advanced only for a properly loaded level, before the new map is
			// requested.
			LoadPictureMapDATA.CurrentBoxSideNum = LoadPictureMapDATA.CurrentBoxSideNum + 1;
			// Marks the current save slot and sub-slot with a PlayerPrefs string key.
			PlayerPrefs.SetString("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_" + "SlotIsGen2", "It'sNewGame");
		}
		// Sent even when the level was not loaded, so the map is reloaded either way.
		DataHolder.SendMessage("LoadMapImage", SendMessageOptions.DontRequireReceiver);
	}
	
    /// <summary>
    /// Refreshes the time label, then adds one to GameTimeLeft after each one-second wait; while a
    /// wait is pending, further calls only refresh the label.
    /// </summary>
    public virtual IEnumerator IncrementGameTimer()
    {
        GameObject.Find("_PlayTimeGUIText").GetComponent<GUIText>().text = "Time left: " + GameTimeLeft;
        if(NeedIncrementGameTimer == true)
        {
            NeedIncrementGameTimer = false;
            
            yield return new WaitForSeconds(1);
            
            NeedIncrementGameTimer = true;
            GameTimeLeft += 1;
        }
    }
	
	/// <summary>
	/// Captures the cell position before a one-second wait, so the saved spot is where the ball
	/// stood when the button was pressed, whatever moves come during the wait. Saving is re-enabled
	/// only when the level is loaded.
	/// </summary>
	public virtual IEnumerator SaveGameWait()
    {
		Debug.Log("Try To Save Game :: " + GameTimeLeft);
		CanSaveGame = false;
        IsSavingNow = true;
		// Map column and row come from x and z, height from y; they are stored as X, Y=height, Z
		// below to match the order SaveCurrentGame receives.
		int SavePosX = Mathf.FloorToInt(transform.localPosition.x);
        int SavePosY = Mathf.FloorToInt(transform.localPosition.z);
		int SavePosUP = Mathf.FloorToInt(transform.localPosition.y);
		
        yield return new WaitForSeconds(1);
        // The screenshot in SaveCurrentGame reads the screen, which works only at the end of a frame.
        yield return new WaitForEndOfFrame();
        Debug.Log("LevelLoadedOK :: " + LevelLoadedOK + " :: PlayerIsFree :: " + PlayerIsFree);
        // Both the level and the player state must allow saving at the moment the wait ends, not
        // when the button was pressed.
        if(LevelLoadedOK && PlayerIsFree)
        {
            Debug.Log("LevelLoadedOK :: " + LevelLoadedOK + " :: PlayerIsFree :: " + PlayerIsFree);
            {
                Save__Player_Pos_X = SavePosX;
                Save__Player_Pos_Y = SavePosUP;
                Save__Player_Pos_Z = SavePosY;
                // Angles are read after the wait, unlike the position captured before it.
                Save__Player_Angle_X = transform.localEulerAngles.x;
                Save__Player_Angle_Y = transform.localEulerAngles.y;
                Save__Player_Angle_Z = transform.localEulerAngles.z;
				AutoSaveGameScript.WTF("test is working");
                AutoSaveGameScript.SaveCurrentGame(
				LoadPictureMapDATA.CurrentLevelName, 
				LoadPictureMapDATA.Player_Location, 
				LoadPictureMapDATA.CurrentLevelBoxSide, 
				LoadPictureMapDATA.CurrentBoxSideNum, 
				Save__Player_Pos_X, 
				Save__Player_Pos_Y, 
				Save__Player_Pos_Z, 
				Save__Player_Angle_X, 
				Save__Player_Angle_Y, 
				Save__Player_Angle_Z, 
				LoadPictureMapDATA.Player_Health, 
				LoadPictureMapDATA.Player_MaxHealth, 
				LoadPictureMapDATA.Player_Energy, 
				LoadPictureMapDATA.Player_MaxEnergy, 
				LoadPictureMapDATA.Player_Exp, 
				LoadPictureMapDATA.Player_MaxExp, 
				LoadPictureMapDATA.Player_Level, 
				LoadPictureMapDATA.Player_Name, 
				LoadPictureMapDATA.Player_Skin, 
				GameTimeLeft
				);
                
                // Keeps the loading animation visible a little longer before Update is told to
                // hide it.
                yield return new WaitForSeconds(0.3f);
                
                IsSavingNow = false;
				// Update picks this up on its next frame, hides the loading box and arrow, and
				// shows the completion text.
				NeedHideLoading = true;
            }
        }
        else
        {
            // A blocked save stops the loading animation, with no "Save complete." text.
            IsSavingNow = false;
        }
        
        // A blocked save still re-enables saving.
        if(LevelLoadedOK) CanSaveGame = true;
    }
}
