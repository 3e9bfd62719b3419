using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Requires a Button on the same GameObject; every subclass gets its Click wired to that button's
/// onClick.
/// </summary>
public abstract class ButtonClickScript : MonoBehaviour
{
    // Subclasses use Start, so the click is joined here in Awake
    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(Click);
    }

    public abstract void Click();
}
