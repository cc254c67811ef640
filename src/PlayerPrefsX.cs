/*
 * Saves Vector3 values and int, float and string arrays in PlayerPrefs as one delimited string per
 * key, and splits and parses that string back on read. Numbers are joined with '|', strings with a
 * chosen character that defaults to newline, and a Vector3 goes through the float array form.
 * Setters reject empty arrays; getters return an empty array for a missing key, or a filled
 * default array in the overloads that take one.
 */
using UnityEngine;

[System.Serializable]
public class PlayerPrefsX : MonoBehaviour {
	
	#region Normally not supported variable types
	
    #region Vector3
    public static bool SetVector3(string key, Vector3 vector)
    {
        // A Vector3 (1, 2, 3) is stored as the string "1|2|3".
        return PlayerPrefsX.SetFloatArray(key, new float[] { vector.x, vector.y, vector.z });
    }
 
 
    public static Vector3 GetVector3(string key)
    {
        float[] floatArray = PlayerPrefsX.GetFloatArray(key);
 
        // A missing key yields an empty array, and a shorter array also fails this test, so both
        // read as Vector3.zero.
        if (floatArray.Length >= 3)
        {
            return new Vector3(floatArray[0], floatArray[1], floatArray[2]);
        }
 
        return Vector3.zero;
    }
    #endregion
 
    #region int[]
    public static bool SetIntArray(string key, int[] intArray)
    {
        // Nothing is written for an empty array, so the key keeps its earlier value or stays
        // missing.
        if (intArray.Length == 0)
        {
            return false;
        }
 
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        int i;
 
        // All but the last element get a trailing '|', and i ends at Length - 1 for the last
        // append; {4, 7, 9} becomes "4|7|9".
        for (i = 0; i < intArray.Length - 1; i++)
        {
            sb.Append(intArray[i]).Append("|");
        }
 
        sb.Append(intArray[i]);
 
        try
        {
            PlayerPrefs.SetString(key, sb.ToString());
            return true;
        }
        catch (System.Exception)
        {
            return false;
        }
    }
 
 
    public static int[] GetIntArray(string key)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return new int[0];
        }
 
        // Each piece goes through int.Parse, which throws if a piece is not a whole number.
        string[] stringArray = PlayerPrefs.GetString(key).Split('|');
        int[] intArray = new int[stringArray.Length];
 
        for (int i = 0; i < stringArray.Length; i++)
        {
            intArray[i] = int.Parse(stringArray[i]);
        }
 
        return intArray;
    }
 
 
        /// <summary>
        /// The default array is built only for a missing key; a stored key returns its own length
        /// whatever defaultSize is.
        /// </summary>
        public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            int[] _intArray = new int[defaultSize];
 
            for (int i = 0; i < defaultSize; i++)
            {
                _intArray[i] = defaultValue;
            }
 
            return _intArray;
        }
 
        return PlayerPrefsX.GetIntArray(key);
    }
    #endregion
 
    #region float[]
    public static bool SetFloatArray(string key, float[] floatArray)
    {
        if (floatArray.Length == 0)
        {
            return false;
        }
 
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        int i;
 
        for (i = 0; i < floatArray.Length - 1; i++)
        {
            sb.Append(floatArray[i]).Append("|");
        }
 
        sb.Append(floatArray[i]);
 
        try
        {
            PlayerPrefs.SetString(key, sb.ToString());
            return true;
        }
        catch (System.Exception)
        {
            return false;
        }
    }
 
 
    public static float[] GetFloatArray(string key)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return new float[0];
        }
 
        string[] stringArray = PlayerPrefs.GetString(key).Split('|');
        float[] floatArray = new float[stringArray.Length];
 
        for (int i = 0; i < stringArray.Length; i++)
        {
            // float.Parse reads with the current culture's number format, the same one Append uses
            // when writing.
            floatArray[i] = float.Parse(stringArray[i]);
        }
 
        return floatArray;
    }
 
 
        public static float[] GetFloatArray(string key, float defaultValue, int defaultSize)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            float[] _floatArray = new float[defaultSize];
 
            for (int i = 0; i < defaultSize; i++)
            {
                _floatArray[i] = defaultValue;
            }
 
            return _floatArray;
        }
 
        return PlayerPrefsX.GetFloatArray(key);
    }
    #endregion
 
    #region string[]
    public static bool SetStringArray(string key, string[] stringArray, char separator)
    {
        if (stringArray.Length == 0)
        {
            return false;
        }
 
        try
        {
            // An element that contains the separator comes back as several elements when split on
            // read.
            PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray)); // using framework method (more efficient)
            return true;
        }
        catch (System.Exception)
        {
            return false;
        }
    }
 
 
    public static bool SetStringArray(string key, string[] stringArray)
    {
        return PlayerPrefsX.SetStringArray(key, stringArray, '\n');
    }
 
 
    public static string[] GetStringArray(string key, char separator)
    {
        // The separator must match the one used when saving, or the string is not split as it was
        // stored.
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key).Split(separator) : new string[0];
    }
 
 
    public static string[] GetStringArray(string key)
    {
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key).Split('\n') : new string[0];
    }
 
 
    /// <summary>
    /// With the key missing this returns defaultSize copies of defaultValue; otherwise the stored
    /// string split by separator.
    /// </summary>
    public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            string[] _stringArray = new string[defaultSize];
 
            for (int i = 0; i < defaultSize; i++)
            {
                _stringArray[i] = defaultValue;
            }
 
            return _stringArray;
        }
 
        return PlayerPrefs.GetString(key).Split(separator);
    }
 
 
    public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
    {
        // Uses the newline separator that the two-argument SetStringArray writes with.
        return PlayerPrefsX.GetStringArray(key, '\n', defaultValue, defaultSize);
    }
 
    #endregion
 
    #endregion
	
	
}
