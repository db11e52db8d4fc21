/*
 * Static amounts shared across the game; as plain static fields they need no instance and can be
 * changed at runtime. boothSelect holds thirteen values in a fixed order.
 */
using UnityEngine;

public class Variables : MonoBehaviour 
{ 
	public static int skipAmount = 2;
	public static int superMixerAmount = 5;
	public static int mysteryMozarellaCheeseAmount = 3;
	public static int mysteryFlavorAmount = 3;
	public static int mysteryCheeseAmount = 3;
	public static int mysteryConeAmount = 3;
	public static int mysterySodaGlassAmount = 3;
	public static int mysteryPizzaToppingAmount = 3;
	public static int mysteryStrawAmount = 3;
	public static int mysteryBackgroundAmount = 3;
	public static int mysteryDrawingAmount = 3;
	public static int mysteryToppingAmount = 3;
	public static int[] boothSelect = {0, 5, 2, 9, 8, 101, 100, 4, 1, 99, 7, 3, 6};
}
