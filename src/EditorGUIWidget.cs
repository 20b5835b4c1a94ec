using UnityEngine;

public class EditorGUIWidget
{
    /// <summary>
    /// Abstracted a TextArea an puts it horizontally next to a Label
    /// </summary>
    /// <returns>Returns back the variable it was on in a float so that you can change the myVavleFieldFloat on the fly</returns>
    public static float FloatArea(string title, ref string textBoxText, float defaultVal)
    {
        GUILayout.BeginHorizontal();
        REUtility.Label(title + ":");
        string textArea = GUILayout.TextArea(textBoxText, GUILayout.Width(46));
        GUILayout.EndHorizontal();

        // Returns defaultVal when the text is unchanged or fails to parse, so a partial entry such
        // as "-" keeps the caller's value. textBoxText still stores the raw text.
        if (textArea != textBoxText)
        {
            textBoxText = textArea;
            float result = 0.0f;

            if (float.TryParse(textBoxText, out result))
            {
                return result;
            }
        }

        return defaultVal;
    }   
}
