// Stand-in for the Unity engine's UI widgets (namespace UnityEngine.UI): the state src/ sets.
namespace UnityEngine.UI {

public class Image : Behaviour {
	public float fillAmount = 1f;
}

public class Text : Behaviour { }

// A button's click is the host calling the method the scene wires to it.
public class Button : Behaviour {
	public bool interactable = true;
}
}
