// Replaces the i-mobile SDK's iMobileIconParams_Android (stand-in): the icon layout handed to iMobile.
public class iMobileIconParams_Android
{
	public int iconNumber;
	public int iconSize;
	public string iconGravity;
	public int iconSpaceMargin;
	public int iconMarginLeft;
	public int iconMarginTop;
	public int iconMarginRight;
	public int iconMarginBottom;
	public bool iconJustify;
	public bool iconTitleEnable;

	public override string ToString()
	{
		return "iconNumber=" + iconNumber + " iconSize=" + iconSize + " iconGravity=" + iconGravity
			+ " iconSpaceMargin=" + iconSpaceMargin + " margins=" + iconMarginLeft + "," + iconMarginTop + "," + iconMarginRight + "," + iconMarginBottom
			+ " iconJustify=" + iconJustify + " iconTitleEnable=" + iconTitleEnable;
	}
}
