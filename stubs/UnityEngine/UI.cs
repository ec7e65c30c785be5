// Stand-in for Unity's uGUI (not on this machine): the state of buttons, sliders and texts.
// Nothing is drawn; a host calls what a button's OnClick would with SendMessage.
namespace UnityEngine.UI {

	public class Button : MonoBehaviour {
		public bool interactable = true;
	}

	public class Slider : MonoBehaviour {
		public float value;
		public void SetValueWithoutNotify (float input) { value = input; }
	}

	public class Text : MonoBehaviour {
		public string text = "";
	}
}
