// Stand-ins for Unity's UI (UnityEngine.UI: Graphic, Image, Text, Button) and its event interfaces
// (UnityEngine.EventSystems). Nothing is drawn: the host reads the state the game sets.
using System.Linq;
using System.Reflection;

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		[SerializeField] internal float alpha = 1f;
		internal bool visible => isEnabled && color.a > 0 && alpha > 0;
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => this.alpha = alpha;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float eventAlphaThreshold;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	/// <summary>A UI button: a press sends pointer down and up to its handlers, then makes the call the scene wires
	/// to it (the public method <c>method</c> of <c>target</c>, with <c>argument</c> if it has one).</summary>
	public class Button : MonoBehaviour
	{
		public MonoBehaviour target;
		public string method;
		public object argument;

		internal void Press()
		{
			PointerEventData data = new PointerEventData();
			foreach (IPointerDownHandler h in gameObject.components.ToArray().OfType<IPointerDownHandler>()) h.OnPointerDown(data);
			foreach (IPointerUpHandler h in gameObject.components.ToArray().OfType<IPointerUpHandler>()) h.OnPointerUp(data);
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public);
			Engine.Invoke(target, m, m.GetParameters().Length == 1 ? new[] { argument } : null);
		}
	}
}
