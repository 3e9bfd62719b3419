// Stand-in for the NGUI plug-in: only the members the scripts use (UIWidget.alpha, UILabel.text,
// UISprite, UIButtonMessage.target), and the two NGUI classes that this game extended, UIButton
// and ExampleDragDropItem, each only with the static event that CameraMoveButton listens to.
using UnityEngine;
using UnityEngine.Events;

public class UIWidget : MonoBehaviour
{
    public float alpha = 1f;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
}

public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
}

public class UIButton : MonoBehaviour
{
    public static event UnityAction<bool> DisableCameraMoveEvent;
}

public class ExampleDragDropItem : MonoBehaviour
{
    public static event UnityAction<bool> EnableCameraMove;
}
