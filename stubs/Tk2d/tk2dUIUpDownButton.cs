// Stand-in for 2D Toolkit's tk2dUIUpDownButton: a button whose clicks come through its uiItem.
public class tk2dUIUpDownButton : tk2dUIBaseItemControl
{
}
