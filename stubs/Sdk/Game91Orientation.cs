// Stand-in for the 91 platform SDK's screen orientation values, ints as Game91Sdk.setOrientation(int) takes them.
public class Game91Orientation
{
	public const int PORTRAIT = 0;
}
