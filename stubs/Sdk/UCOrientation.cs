// Stand-in for the UC platform SDK's screen orientation values.
public enum UCOrientation
{
	PORTRAIT
}
