/*
 * Runs the piano sequence puzzle. StartMG holds every key down for 2 s, then re-enables the keys
 * and loops a hint press on the first sequence key. OnClick compares each active key with
 * sequence[currentSequenceIndex]: a match lights a lamp and plays that key's note, and completing
 * the sequence ends the game. A wrong key disables all keys, blinks every lamp and restarts
 * through StartMG.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class PianoController : BaseMGController
{
    [SerializeField]
    List<PianoButton> pianoButtons;
    [SerializeField]
    List<GameObject> pianoKeys;
    [SerializeField]
    public List<GameObject> sequence;

    private int currentSequenceIndex;
    [SerializeField]
    private float pressTimeDuration = 0.5f;


    public static PianoController Instance
    {
        get;
        private set;
    }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        // With all three gamepoints checked and the game not won, the hint is skipped.
        if(!GamepointManager.Instance.Checked("loc04_MG_Piano_WIN") && GamepointManager.Instance.Checked("loc04_MG_Piano_add_Item_rake")&& GamepointManager.Instance.Checked("loc04_MG_Piano_used_Item_key_piano") && GamepointManager.Instance.Checked("loc04_MG_Piano_used_Item_piano_keys"))
        {
            UIHintController.Instance.Skip();
        }
    }
    public void OnClick(GameObject sender)
    {

        if (sender.GetComponent<ActionZoneBase>().Active)
        {
            // StartMG starts one hint loop per key by name, so stopping by name ends every copy.
            StopCoroutine("StartAnimation");
            StartCoroutine(PressAnimation(sender, pressTimeDuration));

            if (sender == sequence[currentSequenceIndex])
            {
                // SequenceHandler runs before the increment, so it uses the matched index;
                // pianoButtons needs at least as many entries as sequence.
                SequenceHandler();

                currentSequenceIndex++;
                // With a three-entry sequence, the third correct press raises the index to 3 and
                // calls EndMG.
                if (currentSequenceIndex >= sequence.Count)
                {
                    EndMG();
                }
            }
            else
            {
                StartCoroutine(Error());
                AudioManager.Instance.CreateSoundAudioSource("audio/mg_piano_key_fail", 0.8f);

            }
        }
    }

    public override void StartMG()
    {
        UIController.Instance.UIMGController.MinigameEnter("id_loc04_MG_Piano_HELP", null, 4);
        UIHintController.Instance.SetSkip(true);
        currentSequenceIndex = 0;
        foreach (var item in pianoKeys)
        {
            GameObject tmp = item;
            tmp.GetComponent<ActionZoneBase>().Active = false;
            // Each callback re-enables its own key after 2 s and starts a hint loop.
            StartCoroutine(PressAnimation(tmp, 2, () =>
            {
                tmp.GetComponent<ActionZoneBase>().Active = true;
                StartCoroutine("StartAnimation");
            }));
        }
    }

    public override void EndMG()
    {
        UIHintController.Instance.SetSkip(false);
        GamepointManager.Instance.Check("loc04_MG_Piano_WIN");
        UIController.Instance.pathfind.MakeLocationAvaliable("Loc_06");
        UIController.Instance.UIMGController.MinigameExit();
        UIController.Instance.GoTo("Loc_04");
    }

    private void SequenceHandler()
    {
        pianoButtons[currentSequenceIndex].SetLight(true);
        Debug.Log(pianoKeys.IndexOf(sequence[currentSequenceIndex]));
        // Sound names count from 1 by the key's position in pianoKeys, so the third key plays
        // mg_piano_key_3.
        AudioManager.Instance.CreateSoundAudioSource("audio/mg_piano_key_" + (pianoKeys.IndexOf(sequence[currentSequenceIndex]) + 1), 0.8f);
    }
    private IEnumerator Error()
    {

        // Keys are disabled first so that presses during the press animation and the lamp blink
        // are ignored.
        foreach (var item in pianoKeys)
        {
            item.GetComponent<ActionZoneBase>().Active = false;
        }
        yield return new WaitForSeconds(pressTimeDuration);
        foreach (var item in pianoButtons)
        {
            item.ErrorBlink();
        }
        // Waits about 0.5 s in fixedDeltaTime steps; StartMG then holds the keys again for 2 s.
        float t = 0;
        while (t <= 0.5f)
        {
            yield return new WaitForSeconds(Time.fixedDeltaTime);
            t += Time.fixedDeltaTime;
        }
        foreach (var item in pianoKeys)
        {
            item.GetComponent<ActionZoneBase>().Active = true;
        }
        StartMG();
    }

    /// <summary>
    /// Needs child objects named PressedState and NormalState. It shows the pressed state for
    /// timeDuration, then the normal state, and then runs callback if one was given.
    /// </summary>
    private IEnumerator PressAnimation(GameObject sender, float timeDuration, System.Action callback = null)
    {
        sender.transform.Find("PressedState").gameObject.SetActive(true);
        sender.transform.Find("NormalState").gameObject.SetActive(false);

        yield return new WaitForSeconds(timeDuration);

        sender.transform.Find("PressedState").gameObject.SetActive(false);
        sender.transform.Find("NormalState").gameObject.SetActive(true);
        if(callback != null)
        {
            callback();
        }
    }

    private IEnumerator StartAnimation()
    {
        while (true)
        {
            StartCoroutine(PressAnimation(sequence[0], pressTimeDuration));
            // With 0.5 s, the hint key is held for 0.5 s and released for 0.5 s.
            yield return new WaitForSeconds(pressTimeDuration * 2);
        }
    }
}
