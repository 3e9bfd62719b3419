/*
 * Fades a CanvasGroup in each time the object is enabled, keeps it shown for showingTime seconds,
 * then deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasAlphaAppearing : MonoBehaviour
{
    private CanvasGroup _canvas;
    private bool appear;
    private float startTime;

    public float duration;
    public float showingTime;

    void Awake()
    {
        if (_canvas == null)
        {
            _canvas = GetComponent<CanvasGroup>();
        }

        // Zero in the Inspector counts as unset, so both times default to 1.5 s.
        if (duration == 0)
        {
            duration = 1.5f;
        }

        if (showingTime == 0)
        {
            showingTime = 1.5f;
        }

    }

    void OnEnable()
    {
        startTime = Time.time;
        appear = true;
    }

    void OnDisable()
    {
        // Reset so the next enable fades in from fully transparent.
        _canvas.alpha = 0;
    }

    void Off()
    {
        gameObject.SetActive(false);
    }

    public void MoreItem()
    {
        // Restarts the countdown, so the canvas stays up a full showingTime after the latest call.
        if (IsInvoking("Off"))
        {
            CancelInvoke("Off");
        }
        Invoke("Off", showingTime);
    }

    // Update is called once per frame
    void Update()
    {
        if (appear)
        {
            // Example: with duration 1.5, 0.75 s in gives 0.5 and alpha 0.5; SmoothStep clamps, so
            // alpha reaches exactly 1 once the duration has passed.
            var timeFrac = (Time.time - startTime) / duration;
            _canvas.alpha = Mathf.SmoothStep(0, 1, timeFrac);
            if (_canvas.alpha == 1)
            {
                appear = false;
                Invoke("Off", showingTime);
            }
        }
    }
}
