/*
 * Exposes the RectTransform that RequireComponent guarantees on this object. The lookup runs on
 * first access and is cached for later reads.
 */
using UnityEngine;

[AddComponentMenu("MiniMap/Marker Group"), RequireComponent(typeof(RectTransform))]
public class MarkerGroup : MonoBehaviour
{

	#region Class Variables

	/// <summary>
	/// The group rect.
	/// </summary>
	private RectTransform _rectTransform;


	#endregion



	#region Public Properties


	public RectTransform MarkerGroupRect
	{
		get
		{
			if (!_rectTransform) {
				_rectTransform = GetComponent<RectTransform> ();
			}

			return _rectTransform;
		}
	}


	#endregion

}
