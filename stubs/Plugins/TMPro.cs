// Stand-in for TextMeshPro (namespace TMPro): UI text components that keep their text.
using UnityEngine.UI;

namespace TMPro
{
	public class TMP_Text : MaskableGraphic
	{
		private string mText = string.Empty;

		public virtual string text
		{
			get
			{
				return mText;
			}
			set
			{
				mText = value;
			}
		}
	}

	public class TextMeshProUGUI : TMP_Text
	{
	}
}
