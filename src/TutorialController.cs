/*
 * Runs the in-game tutorial as a fixed sequence driven by ShowNextItem. It shows a slow-speed
 * prompt, then a fast-speed prompt, then a well-done panel that saves the tutorial as complete and
 * sets GameManager's tutorial-passed flag after five seconds. TouchController reads and writes
 * slowTutorialReady and fastTutorialReady and calls ShowNextItem as each hold completes.
 * Separately, each FadeTo run shows the TutorialItem entry at the saved instruction step, fades
 * it, and advances the saved step by one. The well-done fade chains into FadeTo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialController : MonoBehaviour
{
    private bool isFading;
    private bool isTutorialCompleted;

    public List<GameObject> TutorialItem;
    public Text InstructionText;
    public List<string> InstructionTexts;
    public bool fastTutorialReady;

    public GameObject SlowFadeSprite;
    public GameObject SlowFadeInstructions;
    public GameObject FastFadeSprite;
    public GameObject FastFadeInstructions;
    public GameObject WellDonePanel;

    private float waitTime = 0.5f;
    private float fadeTime = 4f;

    private bool step1Completed;
    private bool step2Completed;
    private bool step3Completed;
    private bool step4Completed;

    private bool touchTutorialCompleted;
    public bool slowTutorialReady = true;

    // Start is called before the first frame update
    void Start()
    {
        if(SaveGameController.instance.GetInstructionStep() >= TutorialItem.Count)
        {
            isTutorialCompleted = true;
        }
        SlowFadeSprite.SetActive(false);
        SlowFadeInstructions.SetActive(false);
        FastFadeSprite.SetActive(false);
        FastFadeInstructions.SetActive(false);
        WellDonePanel.SetActive(false);

        

        // All items start hidden; FadeTo later activates only the item for the saved step.
        for (int i = 0; i < TutorialItem.Count; i++)
        {
            TutorialItem[i].SetActive(false);
        }

        // New players start the ShowNextItem sequence, while players who have finished it go
        // straight to FadeTo for their next instruction item.
        if(!SaveGameController.instance.GetTutorialComplete())
        {
            ShowNextItem();
        }
        else if(SaveGameController.instance.GetTutorialComplete())
        {
            StartCoroutine("FadeTo");
        }
            

        waitTime = 0.5f;
        // FadeTo has already started but waits 4 s before reading fadeTime, so its fade loop uses
        // this 1 s value rather than the initial 4.
        fadeTime = 1f;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.F))
        {
            // Pressing F advances the sequence the same way a completed hold does.
            ShowNextItem();
        }

        if(isTutorialCompleted)
        {
            return;
        }
    }

    public IEnumerator FadeTo()
    {
        int i = SaveGameController.instance.GetInstructionStep();
        if (i < TutorialItem.Count)
        {
            float elapsedTime = 0f;
            TutorialItem[i].SetActive(true);
            float startingAlpha = TutorialItem[i].GetComponent<CanvasGroup>().alpha;
            yield return new WaitForSeconds(4f);

            while (elapsedTime < fadeTime)
            {
                // Lerps from the current alpha with t = elapsed / fadeTime, so each frame removes
                // a growing share of what is left. With fadeTime 1 and t = 0.5, that frame halves
                // the alpha.
                TutorialItem[i].GetComponent<CanvasGroup>().alpha = Mathf
                .Lerp(TutorialItem[i].GetComponent<CanvasGroup>().alpha, 0f, elapsedTime / fadeTime);
                elapsedTime += Time.deltaTime;
                yield return null;
            }

            // The step is read again and incremented after the fade, so the next run shows the
            // following item. Once the step reaches TutorialItem.Count, FadeTo does nothing.
            SaveGameController.instance.SetInstructionStep(SaveGameController.instance.GetInstructionStep() + 1);
        }
    }

    public IEnumerator FadeWelldonePanel()
    {
        float elapsedTime = 0f;
        float startingAlpha = WellDonePanel.GetComponent<CanvasGroup>().alpha;
        yield return new WaitForSeconds(4f);

        while (elapsedTime < fadeTime)
        {
            WellDonePanel.GetComponent<CanvasGroup>().alpha = Mathf
            .Lerp(WellDonePanel.GetComponent<CanvasGroup>().alpha, 0f, elapsedTime / fadeTime);
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        // After its fade the panel is hidden and FadeTo shows the instruction item at the saved
        // step.
        WellDonePanel.SetActive(false);
        StartCoroutine("FadeTo");
    }

    public void ShowNextItem()
    {
        // Each call advances exactly one step using the three flags, and calls after step three do
        // nothing. The flags are not saved, so a reload starts again at step one unless the saved
        // complete flag sends Start to FadeTo.
        if (!step1Completed)
        {
            SlowFadeSprite.SetActive(true);
            SlowFadeInstructions.SetActive(true);
            FastFadeSprite.SetActive(false);
            FastFadeInstructions.SetActive(false);
            step1Completed = true;
        }
        else if (!step2Completed)
        {
            SlowFadeSprite.SetActive(false);
            SlowFadeInstructions.SetActive(false);
            FastFadeSprite.SetActive(true);
            FastFadeInstructions.SetActive(true);
            step2Completed = true;
        }
        else if(!step3Completed)
        {
            SlowFadeSprite.SetActive(false);
            SlowFadeInstructions.SetActive(false);
            FastFadeSprite.SetActive(false);
            FastFadeInstructions.SetActive(false);
            WellDonePanel.SetActive(true);
            step3Completed = true;
            SaveGameController.instance.SetTutorialComplete();
            // The game loop flag is set after 5 s, while the panel waits 4 s and then fades over
            // fadeTime.
            Invoke("StartGameLoop", 5f);
            StartCoroutine("FadeWelldonePanel");
        }
    }

    public IEnumerator FadeOutTouchTutorial()
        {
            yield return new WaitForSeconds(1f);
            float start = 0f; 
            // t grows by deltaTime / fadeTime, but the loop runs until t reaches fadeTime. With
            // fadeTime 1 this takes about 1 s; with 4 it takes about 16 s, and Lerp clamps t at 1
            // after the first 4.
            float speed = 1f / fadeTime;

            while (start < fadeTime)
            {
                start += Time.deltaTime * speed;
                WellDonePanel.GetComponent<CanvasGroup>().alpha = Mathf
                .Lerp(WellDonePanel.GetComponent<CanvasGroup>().alpha, 0f, start);
                yield return null;
            }
            WellDonePanel.SetActive(false);
            StartCoroutine("FadeTo");
        }

    public void StartGameLoop()
    {
        GameManager.instance.isTutorialPassed = true;
    }
}
