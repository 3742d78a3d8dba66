/*
 * A pin in the second dress-crafting puzzle whose look follows its PinState. Setting CurrentState
 * turns the glow off for Start and None, fully on for Selected, and starts a pulsing coroutine for
 * Active. Hovering lights the glow only while the pin is in Start and its Button is interactable.
 * Clicks go to the controller's PinClick, and IsConnectedTo checks the serialized list of linked
 * pins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DressCraftingMG2Pin : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

    [SerializeField]
    private List<DressCraftingMG2Pin> connectedPins;

    [SerializeField]
    private Image glow;

    private PinState currentState;
    private bool isPressed;

    public bool IsPressed
    {
        get { return isPressed; }
        set { isPressed = value; }
    }

    public List<DressCraftingMG2Pin> ConnectedPins
    {
        get { return connectedPins; }
    }
    
    public PinState CurrentState
    {
        get { return currentState; }
        set 
        { 
            currentState = value;

            switch(value)
            {
                case PinState.Start:
                    SetGlow(false);
                    break;
                case PinState.Selected:
                    // The coroutine is started and stopped by name, so Selected and None can halt
                    // a pulse that Active began.
                    StopCoroutine("CurrentAnim");
                    SetGlow(true);
                    break;
                case PinState.Active:
                    StartCoroutine("CurrentAnim");
                    break;
                case PinState.None:
                    StopCoroutine("CurrentAnim");
                    SetGlow(false);
                    break;
            }
        }
    }

    public bool IsConnectedTo(DressCraftingMG2Pin pin)
    {
        return ConnectedPins.Contains(pin);
    }

    public void ButtonHandler()
    {
        DressCraftingMG2Controller.Instance.PinClick(this);
    }

    public void SetGlow(bool isEnabled)
    {
        if (isEnabled)
        {
            SetAlpha(glow, 1f);
        }
        else
        {
            SetAlpha(glow, 0f);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Hover feedback applies only in Start; in the other states CurrentState controls the
        // glow.
        switch(currentState)
        {
            case PinState.Start:
                if(GetComponent<Button>().interactable)
                {
                    SetGlow(true);
                }
                break;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        switch (currentState)
        {
            case PinState.Start:
                SetGlow(false);
                break;
        }
    }

    /// <summary>
    /// Pulses the glow alpha between 0.5 and about 1 at one unit per second, waiting about one
    /// fixed timestep between steps. With a 0.02 s step the alpha changes by 0.02 per tick, so each
    /// half swing takes about 25 ticks. The loop never exits by itself; only StopCoroutine ends it.
    /// </summary>
    private IEnumerator CurrentAnim()
    {
        bool isDown = false;

        float minAlpha = 0.5f;

        float alpha = minAlpha;

        float fadeCoef = 1f;

        while(true)
        {
            yield return new WaitForSeconds(Time.fixedDeltaTime);
            
            if(!isDown)
            {
                alpha += Time.fixedDeltaTime * fadeCoef;
                SetAlpha(glow, alpha);

                // The direction flips once alpha reaches 1, and the alpha may overshoot 1 by up to
                // one step.
                if (alpha >= 1f)
                {
                    isDown = !isDown;
                }
                continue;
            }
            else
            {
                alpha -= Time.fixedDeltaTime * fadeCoef;
                SetAlpha(glow, alpha);

                if (alpha <= minAlpha)
                {
                    isDown = !isDown;
                }
            }            
        }
    }

    private void SetAlpha(Image image, float alpha)
    {
        Color currentColor = image.color;
        currentColor.a = alpha;
        image.color = currentColor;
    }

    public enum PinState
    {
        Start,
        Selected,
        Active,
        None
    }
}
