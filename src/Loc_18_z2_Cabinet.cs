/*
 * Runs a cabinet zoom view with handle, door and item actions, plus a safe puzzle. The safe holds
 * three indices, each in 0..2: figure, colour within that figure, and number. The red, pink and
 * green buttons step these indices cyclically, show the matching object and blink the pressed
 * button. After every press, SaveWinInSafe compares the indices with the winning combination set
 * in the inspector.
 */
using UnityEngine;
using DG.Tweening;

public class Loc_18_z2_Cabinet : ZoomBase {

	#region Fields

	/// <summary>
	/// Current figure, colour and number indices. Each stays in 0..2 because IncrementIndexWithLoop
	/// wraps and every array has three slots.
	/// </summary>
	int curIndFig, curIndCol, curIndNum;
	/// <summary>
	/// Start and win values in figure, colour, number order. Each entry must be in 0..2, or
	/// indexing the three-slot arrays fails.
	/// </summary>
	[SerializeField]
	int[] MGSafeBeginCombanation = new int[3],
		MGSafeWinCombanation = new int[3];
	[SerializeField]
	GameObject[] MGSafeNumbersForGreenButton = new GameObject[3],
		MGSafeColorsForTrian = new GameObject[3],
		MGSafeColorsForRect = new GameObject[3],
		MGSafeColorsForCirc = new GameObject[3];
	[SerializeField]
	SpriteRenderer[] buttons = new SpriteRenderer[3];

	#endregion


	#region INITIALIZATION
	void Start () {

		base.Start ();

		// Start activates only the number object and the one figure/colour object for the start
		// indices. It does not deactivate the others.
		curIndFig = MGSafeBeginCombanation[0];
		curIndCol = MGSafeBeginCombanation[1];
		curIndNum = MGSafeBeginCombanation[2];

		MGSafeNumbersForGreenButton [curIndNum].SetActive (true);

		isCurrentFigureShow (true);


	}

	# endregion


	#region GAME METHODS

	# endregion


	#region PUBLIC METHODS

	public void UseItemCabinetHandle()
	{
		if (this.CursorItem("Item_cabinet_handle")) {
			this.Gamepoint.Check ("loc18_zm02_use_item_cabinet_handle");
			UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem ();
		}
	}

	public void ClickCabinetDoorWithHandle()
	{
		this.Gamepoint.Check("loc18_zm02_click_cabinet_door_with_handle");
		FadeOut ("z2_handle", 0.5f);
		FadeOut ("z2_door", 0.5f);
		FadeOut ("closed_glass1", 0.5f);
		FadeIn ("cupboard_door_opened", 0.5f);
	}

	public void AddItemPhotoParts()
	{
		this.Gamepoint.Check ("loc18_zm02_add_item_photo_parts");
	}

	public void UseSafeButtons()
	{
		if (this.CursorItem("Item_button")) {
			this.Gamepoint.Check ("loc18_zm02_used_safe_buttons");
			UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem ();
		}
	}

	private void VisibleObjectFromArrayByIndex(GameObject[] arrayObjects, int Ind){

		// Deactivates every object, then activates the one at Ind, leaving just that one active.
		// Ind must be inside the array.
		foreach(GameObject os in arrayObjects)
		{
			os.SetActive (false);
		}
		arrayObjects [Ind].SetActive (true);
	}

	private int IncrementIndexWithLoop(int ind){
		// Steps 0 to 1 to 2, and 2 wraps back to 0.
		if (ind < 2) {
			ind++;
		} else {
			ind = 0;
		}
		return ind;
	}

	private void isCurrentFigureShow(bool visible){
		
		// The figure index picks which colour array to use, and the colour index picks the element
		// in it. A figure value outside 0..2 changes nothing.
		switch (curIndFig) {
		case 0:
			MGSafeColorsForTrian[curIndCol].SetActive(visible);
			break;
		case 1:
			MGSafeColorsForRect[curIndCol].SetActive(visible);
			break;
		case 2:
			MGSafeColorsForCirc[curIndCol].SetActive(visible);
			break;
		}
	}

	private void SaveWinInSafe(){
		// This runs after every press and does not check the win flag. Matching the combination
		// again repeats the Check and both fades.
		if (curIndFig == MGSafeWinCombanation[0] && curIndCol == MGSafeWinCombanation[1] && curIndNum == MGSafeWinCombanation[2]) {
			this.Gamepoint.Check ("loc18_zm02_safe_win");
				FadeIn ("z2_main", 0.5f);
				FadeIn ("z2_fg_item_oar", 0.5f);
		}

	}

	private void AnimatePressButtonByIndex(int Ind){

		// Fades the button's alpha to 0 over 0.1 s, then back to 1 over 0.1 s, for a 0.2 s blink.
		buttons[Ind].DOFade (0,0.1f).OnComplete (()=> { 
			buttons[Ind].DOFade (1f,0.1f);
		});
	}

	public void ClickSafeButtonRed()
	{
		AnimatePressButtonByIndex (0);

		// The current object is hidden before the index changes, so it is not left showing.
		// Example: figure 2, colour 1 hides MGSafeColorsForCirc[1]; the figure wraps to 0, and
		// MGSafeColorsForTrian[1] is shown.
		isCurrentFigureShow (false);

		curIndFig = IncrementIndexWithLoop (curIndFig);

		isCurrentFigureShow (true);

		SaveWinInSafe ();
	}
	public void ClickSafeButtonPink()
	{
		AnimatePressButtonByIndex (1);

		isCurrentFigureShow (false);

		curIndCol = IncrementIndexWithLoop (curIndCol);
		isCurrentFigureShow (true);

		SaveWinInSafe ();
	}
	public void ClickSafeButtonGreen()
	{
		AnimatePressButtonByIndex (2);

		curIndNum = IncrementIndexWithLoop (curIndNum);

		// The number uses VisibleObjectFromArrayByIndex, which clears all three objects, while the
		// figure path hides only the old object.
		VisibleObjectFromArrayByIndex (MGSafeNumbersForGreenButton, curIndNum);

		SaveWinInSafe ();
	}

	public void AddItemOar()
	{
		this.Gamepoint.Check ("loc18_zm02_add_item_oar");
	}

	#endregion

}
