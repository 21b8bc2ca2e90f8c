// Stand-in for Unity's UI (namespace UnityEngine.UI): only the members src/ calls. Nothing is drawn;
// host/ prints each Text and each Image's sprite name.
namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;

		/// <summary>The RectTransform on the same object.</summary>
		public RectTransform rectTransform {
			get { return GetComponent<RectTransform> (); }
		}
	}

	public class Button : Behaviour {
		/// <summary>The Image on the same object.</summary>
		public Image image {
			get { return GetComponent<Image> (); }
		}
	}
}
