// Stand-in for the MobilePaint finger-painting asset: it holds the brush and the canvas; nothing paints here.
using UnityEngine;

namespace unitycoder_MobilePaint
{
	public class MobilePaint : MonoBehaviour
	{
		public Color paintColor;
		public int brushSize;
		public UITexture canvas;

		/// <summary>Painting starts from a copy of the nail's current look.</summary>
		public void AssignNailTexture(Texture texture)
		{
			canvas.mainTexture = Object.Instantiate(texture) as Texture;
		}
	}
}
