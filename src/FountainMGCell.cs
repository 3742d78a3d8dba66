/*
 * One cell of the fountain grid: it holds its coordinates, the exits it allows and its overlay
 * state. The controller calls SetInitialState on reset, SetCurrent when the path enters the cell,
 * SetCorrect when the path leaves it, and ErrorBlink when a move into it fails. Coroutines pulse
 * the alpha of the correct or wrong overlay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FountainMGCell : MonoBehaviour
{
    public enum CellDirection
    {
        Up, Right, Down, Left
    }

    public int CurrentX;
    public int CurrentY;
    /// <summary>
    /// Set by SetCurrent and cleared only by SetInitialState, so a cell stays reserved after the
    /// path leaves it; the controller rejects moves into reserved cells.
    /// </summary>
    public bool IsReserved
    {
        get;
        private set;
    }

    [SerializeField]
    private GameObject correctState;
    [SerializeField]
    private GameObject wrongState;
    [SerializeField]
    private FountainMGLightBulb lightbulb;
    [SerializeField]
    private List<CellDirection> celldirections;

    public bool IsAbleDirection(CellDirection dir) {
        return celldirections.Contains(dir);
    }

    public void SetCorrect()
    {
        // Stopping by string only halts coroutines started by the same string, which is why
        // SetCurrent starts CurrentAnim by name.
        StopCoroutine("CurrentAnim");
        SetAlpha(correctState, 0.8f); 
        wrongState.SetActive(false);
    }

    public void SetCurrent()
    {
        // Only cells with a lightbulb play the sound and light it; the win check needs every bulb
        // lit.
        if (lightbulb != null)
        {
            AudioManager.Instance.CreateSoundAudioSource("audio/ho_click_general", 0.8f);
            lightbulb.SetActive(true);
        }
        IsReserved = true;
        StartCoroutine("CurrentAnim");

        SetAlpha(correctState, 1f); 
        correctState.SetActive(true);
    }

    public void ErrorBlink()
    {
        wrongState.SetActive(true);
        StartCoroutine(ErrorAnim());
        AudioManager.Instance.CreateSoundAudioSource("audio/FountainMG_error", 0.8f);
    }

    public void SetInitialState()
    {
        StopCoroutine("CurrentAnim");
        IsReserved = false;
        if (lightbulb != null)
        {
            lightbulb.SetActive(false);
        }

        SetAlpha(correctState, 1f);
        SetAlpha(wrongState, 1f);

        correctState.SetActive(false);
        wrongState.SetActive(false);
    }

    IEnumerator ErrorAnim()
    {
        float errorDuration = 1.5f;

        float alpha = 1;
        float fadeCoef = 1f;
        float minAlpha = 0.5f;
        bool haveNegativeDir = false;
        // Remembers whether the correct overlay was showing so the blink can restore it
        // afterwards.
        bool wasActive = false;
 
        if(correctState.activeInHierarchy)
        {
            wasActive = true;
            correctState.SetActive(false);
        }

        wrongState.SetActive(true);
        SetAlpha(wrongState, 1f);

        float timer = 0;
        // Alpha falls from 1 to 0.5 and climbs back, one fixedDeltaTime per step; with 0.02 s
        // steps each half-swing takes 25 steps, until about 1.5 s of steps are counted.
        while (timer < errorDuration)
        {
            yield return new WaitForSeconds(Time.fixedDeltaTime);
            timer += Time.fixedDeltaTime;

            if (!haveNegativeDir)
            {
                alpha -= Time.fixedDeltaTime * fadeCoef;
                SetAlpha(wrongState, alpha);

                if (alpha <= minAlpha)
                {
                    haveNegativeDir = !haveNegativeDir;
                }
            }
            else
            {
                alpha += Time.fixedDeltaTime * fadeCoef;
                SetAlpha(wrongState, alpha);

                if (alpha >= 1)
                {
                    haveNegativeDir = !haveNegativeDir;
                }
            }
        }

        if (wasActive) {
            correctState.SetActive(true);
        }

        // Any error blink switches this cell's bulb off.
        if (lightbulb != null)
        {        
            lightbulb.SetActive(false);
        }
        wrongState.SetActive(false);
    }



    IEnumerator CurrentAnim()
    {
        bool haveNegativeDir = false;
        float minAlpha = 0.5f;
        // Starts dim at 0.5 and swings between 0.5 and 1 until SetCorrect or SetInitialState stops
        // it.
        float alpha = minAlpha;
        float fadeCoef = 1f;

        while (true)
        {
            yield return new WaitForSeconds(Time.fixedDeltaTime);
            if (!haveNegativeDir)
            {
                alpha += Time.fixedDeltaTime * fadeCoef;
                SetAlpha(correctState, alpha);

                if (alpha >= 1)
                {
                    haveNegativeDir = !haveNegativeDir;
                }
            }
            else
            {

                alpha -= Time.fixedDeltaTime * fadeCoef;
                SetAlpha(correctState, alpha);

                if (alpha <= minAlpha)
                {
                    haveNegativeDir = !haveNegativeDir;
                }
            }
        }
    }

    void SetAlpha(GameObject go ,float alpha)
    {
        Color tempColor = go.GetComponent<Image>().color;
        tempColor.a = alpha;
        go.GetComponent<Image>().color = tempColor;
    }

}
