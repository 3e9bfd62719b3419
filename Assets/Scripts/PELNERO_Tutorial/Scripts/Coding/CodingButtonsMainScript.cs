/*
 * Runs a keypad lock: digits from CodingButtonsNumbers are appended to the entered code, the C
 * button clears it, and ScreenText mirrors it. SetCorrectCode must supply the code and a callback
 * before any digit arrives. A full correct entry runs the callback, shows "Correct!" and hides the
 * keypad; a full wrong entry plays the locked sound and clears after half a second. While the
 * keypad is enabled, camera movement is switched off through MoveCameraEnableEvent.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CodingButtonsMainScript : MonoBehaviour
{

    private UnityAction _correctCodeCallBack;

    public Text ScreenText;

    private string _currentEnteredCode;
    private string _correctCode;

    private bool _opened;

    public static event UnityAction<_SoundNames> SoundEvent;
    public static event UnityAction<bool> MoveCameraEnableEvent;

    void OnEnable()
    {
        _opened = false;
        _currentEnteredCode = string.Empty;
        SetText();

        if (MoveCameraEnableEvent != null)
        {
            MoveCameraEnableEvent(false);
        }
        CodingButtonsNumbers.ClickNumbersEvent += AddCode;
        CodingButtonsButtonC.ClickButtonCEvent += ClearCode;
    }

    void OnDisable()
    {
        CodingButtonsNumbers.ClickNumbersEvent -= AddCode;
        CodingButtonsButtonC.ClickButtonCEvent -= ClearCode;
        if (MoveCameraEnableEvent != null)
        {
            MoveCameraEnableEvent(true);
        }


    }


    public void SetCorrectCode(string s, UnityAction callBack)
    {
        _correctCode = s;
        _correctCodeCallBack = callBack;
    }

    void ClearCode()
    {
        if (_opened)
        {
            return;
        }
        _currentEnteredCode = string.Empty;
        SetText();
    }

    void AddCode(string s)
    {
        if (_opened)
        {
            return;
        }
        // Example: with correct code "0708", entering 0, 7, 0, 9 fills four digits with no match,
        // so the sound plays and ClearCode runs 0.5 s later; further digits are ignored until
        // then.
        if (_currentEnteredCode.Length < _correctCode.Length)
        {
            _currentEnteredCode += s;
            SetText();
            if (_currentEnteredCode == _correctCode)
            {
                // Set before the callback so digit and C presses during the 0.5 s before KeysOff
                // are ignored.
                _opened = true;

                _correctCodeCallBack();
                _currentEnteredCode = "Correct!";
                SetText();
                Invoke("KeysOff", 0.5f);
            }
            else if (_currentEnteredCode.Length == _correctCode.Length)
            {
                Invoke("ClearCode", 0.5f);
                if (SoundEvent != null)
                {
                    SoundEvent(_SoundNames.DoorLocked);
                }
            }
        }

    }

    void KeysOff()
    {
        gameObject.SetActive(false);
    }

    void SetText()
    {
        ScreenText.text = _currentEnteredCode;
    }

}
