/*
 * Turns touch input each frame into Player.instance.CurrentSpeedInput. No touch gives NORMAL, a
 * touch on the left half gives SLOW, a touch on the right half gives FAST, and with several
 * fingers the last entry in Input.touches decides. Until the saved tutorial-complete flag is set,
 * one finger held on a side also drives the two tutorial phases. A hold of about a second on the
 * left while TutorialController allows it completes phase 1 and enables the fast step, and the
 * same hold on the right completes phase 2. Both phases share the holdTouchTime countdown.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchController : MonoBehaviour
{
    public bool TutorialPhase1Completed;
    public bool TutorialPhase2Completed;
    public bool TutorialComplete;

    /// <summary>
    /// Seconds of continuous hold still needed for the current tutorial phase.
    /// </summary>
    float holdTouchTime = 1f;

    public TutorialController tutorialController;

    // Start is called before the first frame update
    void Start()
    {
        // These flags are read from the save only here. A tutorial finished mid-scene keeps this
        // object on the tutorial branch until the scene loads again.
        TutorialPhase1Completed = SaveGameController.instance.GetTouchTutorialStep1();
        TutorialPhase2Completed = SaveGameController.instance.GetTouchTutorialStep2();
        TutorialComplete = false;
        TutorialComplete = SaveGameController.instance.GetTutorialComplete();
        
    }

    // Update is called once per frame
    void Update()
    {
        if(TutorialComplete)
        {
            if (Input.touchCount == 0)
            {
                Player.instance.CurrentSpeedInput = ShipSpeed.NORMAL;
            }
            else if (Input.touchCount == 1) // if there is only one finger touching the screen
            {
                Touch touch = Input.touches[0];

                // Screen.width / 2 is integer division, e.g. 1081 gives 540. A touch at exactly
                // that x matches neither branch, so the speed input keeps its previous value.
                if (touch.position.x < Screen.width / 2)
                {
                    Player.instance.CurrentSpeedInput = ShipSpeed.SLOW;
                }
                else if (touch.position.x > Screen.width / 2)
                {
                    Player.instance.CurrentSpeedInput = ShipSpeed.FAST;
                }
            }
            // Take the last touched position
            else if (Input.touchCount > 1)
            {
                // With several fingers down, only the last touch in the array sets the speed.
                Touch touch = Input.touches[Input.touches.Length - 1];

                if (touch.position.x < Screen.width / 2)
                {
                    Player.instance.CurrentSpeedInput = ShipSpeed.SLOW;
                }
                else if (touch.position.x > Screen.width / 2)
                {
                    Player.instance.CurrentSpeedInput = ShipSpeed.FAST;
                }
            }
        }
        else
        {
            if (Input.touchCount == 0)
            {
                Player.instance.CurrentSpeedInput = ShipSpeed.NORMAL;
                // Only a frame with no touches resets the countdown. Moving the single finger
                // across sides or adding fingers does not reset it.
                holdTouchTime = 1f;
            }
            else if (Input.touchCount == 1) // if there is only one finger touching the screen
            {
                Touch touch = Input.touches[0];

                if (touch.position.x < Screen.width / 2)
                {
                    if (tutorialController.slowTutorialReady)
                    {
                        if (!TutorialPhase1Completed)
                        {
                            // At 60 fps each frame subtracts about 0.0167 from 1, so the hold
                            // completes on the first frame the value drops below zero, a little
                            // after one second.
                            if (holdTouchTime > 0)
                            {
                                holdTouchTime -= Time.deltaTime;
                            }
                        }

                        if (!TutorialPhase1Completed)
                        {
                            if (holdTouchTime < 0)
                            {
                                TutorialPhase1Completed = true;
                                // Handing readiness from slow to fast makes the right side start
                                // counting, and the reset to 1 means phase 2 needs its own full
                                // hold.
                                tutorialController.slowTutorialReady = false;
                                tutorialController.fastTutorialReady = true;
                                tutorialController.ShowNextItem();
                                holdTouchTime = 1f;
                            }
                        }
                    }
                 

                 
                    // Speed is set whatever the tutorial state, so the ship responds while the
                    // tutorial runs.
                    Player.instance.CurrentSpeedInput = ShipSpeed.SLOW;
                }
                else if (touch.position.x > Screen.width / 2)
                {
                    if (tutorialController.fastTutorialReady)
                    {
                        if (!TutorialPhase2Completed)
                        {
                            if (holdTouchTime > 0)
                            {
                                holdTouchTime -= Time.deltaTime;
                            }
                        }

                        if (!TutorialPhase2Completed)
                        {
                            if (holdTouchTime < 0)
                            {
                                TutorialPhase2Completed = true;
                                tutorialController.fastTutorialReady = false;
                                // With fastTutorialReady cleared and slowTutorialReady already
                                // false, no further countdown runs; ShowNextItem moves
                                // TutorialController to its well-done step.
                                tutorialController.ShowNextItem();
                            }
                        }
                    }
                  

                  
                    Player.instance.CurrentSpeedInput = ShipSpeed.FAST;
                }
            }
            // Take the last touched position
            else if (Input.touchCount > 1)
            {
                Touch touch = Input.touches[Input.touches.Length - 1];

                // Multi-finger input during the tutorial changes speed but never advances either
                // hold countdown.
                if (touch.position.x < Screen.width / 2)
                {
                    Player.instance.CurrentSpeedInput = ShipSpeed.SLOW;
                }
                else if (touch.position.x > Screen.width / 2)
                {
                    Player.instance.CurrentSpeedInput = ShipSpeed.FAST;
                }
            }
        }
      
    }
}
