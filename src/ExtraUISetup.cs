/// <summary>
/// One extra HUD bar (A, B or C): whether it shows, its style and subtitle, and the value it
/// draws between minValue and maxValue. The bar is currentValue / standardDivider wide.
/// </summary>
[System.Serializable]
public class ExtraUISetup
{
	public bool isActive;
	public barMode barMode;
	public string subtitle;
	public float currentValue;
	public float minValue;
	public float maxValue = 100;
	public float standardDivider = 1;
}
