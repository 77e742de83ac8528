/*
 * Builds one scroll-list row per entry of the shared achievement data list and keeps each entry's
 * claim state in line with the player's current progress. Each entry's IHave value is 0 while
 * below target, 1 while its reward can be claimed and 2 once finished at its level cap. Every
 * change to IHave is saved through the DB manager. Claiming a reward pays out diamonds, raises the
 * entry's level, computes the next target and scrolls the list so the row stays in view. A menu
 * badge shows while any reward is claimable.
 */
using System.Collections.Generic;
using UnityEngine;

//  업적을 표시하는 매니져입니다
//  타입은 9가지이며, 목표치 등을 계속 수정하는 방향으로 제작됨

public class AchieveMgr : MonoBehaviour
{
	/// <summary>
	/// Condition type codes: GetCurCond and GetCurCondIndex compare each data entry's CondType
	/// against these values.
	/// </summary>
	public const int TYPE_Ads			= 2;
	public const int TYPE_Drink			= 4;
	public const int TYPE_Costume		= 6;
	public const int TYPE_Mission		= 8;
	public const int TYPE_CookLv		= 16;
	public const int TYPE_Card			= 31;
	public const int TYPE_Kitchen		= 32;
	public const int TYPE_Skill			= 39;
	public const int TYPE_Contest		= 41;

	[Header( "Achieve Sound" )]
	public AudioSource asGetDia = null;

	[Header( "Achieve Item UI" )]
	public GameObject prfAchieveItem = null;
	public UITable tblAchieve = null;
	protected Transform trfTblAchieve = null;
	public UIScrollView svAchieve = null;
	protected UIPanel panelAchieve = null;
	protected Vector3 v3ZeroPos = Vector3.zero;
	protected List< AchieveItem > achieveItemList = null;
	/// <summary>
	/// Number of entries whose IHave is 1; it drives the menu badge and is adjusted at every 0↔1
	/// change.
	/// </summary>
	protected int iAvailCount = 0;
	/// <summary>
	/// Blocks reward presses until Start has built the rows, and while one press is being handled.
	/// </summary>
	protected bool bLoading = true;
	protected int iMaxCellCount = 1;
	protected float fCellHeight = 100.0f;
	protected float fSvOffset = 0.0f;

	// Manager Component
	[Header( "Manager Component" )]
	public ConnectDBMgr cmpConnectDBMgr = null;
	public UIGame cmpUIGame = null;


	void Awake()
	{
		bLoading = true;

		panelAchieve = svAchieve.GetComponent< UIPanel >();
		fCellHeight = prfAchieveItem.GetComponent< UISprite >().height;
		// The view height is split into whole rows plus a remainder. With a 450 view and 100 rows,
		// fSvOffset is 50 and iMaxCellCount is 4.
		fSvOffset = panelAchieve.GetViewSize().y % fCellHeight;
		iMaxCellCount = ( int ) ( panelAchieve.GetViewSize().y / fCellHeight );
		v3ZeroPos = panelAchieve.transform.localPosition;

		achieveItemList = new List< AchieveItem >();

		trfTblAchieve = tblAchieve.GetComponent< Transform >();
		
		// Returns at once because the flag is false; the row texts are first set in CreateItems.
		ReloadLanguage( false );
	}

	void Start()
	{
		CreateItems();

		bLoading = false;
	}

	/// <summary>
	/// Only a true argument does anything, and the rows must already exist from CreateItems,
	/// because the loop indexes achieveItemList by data position.
	/// </summary>
	public void ReloadLanguage( bool bdetail )
	{
		if ( !bdetail ) return;
		
		for ( int i=0; i<Singleton< TCDataMgr >.Instance.achieveDataList.Count; i++ ) {
			achieveItemList[ i ].SetName( string.Format( "{0}({1:#,0})", LocalizationText.GetText( Singleton< TCDataMgr >.Instance.achieveDataList[ i ].Name ), Singleton< TCDataMgr >.Instance.achieveDataList[ i ].Level ) );
			achieveItemList[ i ].SetDesc( Singleton< StringCombineMgr >.Instance.GetCondText( Singleton< TCDataMgr >.Instance.achieveDataList[ i ].CondType, Singleton< TCDataMgr >.Instance.achieveDataList[ i ].TargetCond ) );
			achieveItemList[ i ].ChangeLanguage();
		}
	}

	/// <summary>
	/// Row i is bound to data entry i through its index, and the reward button sends that index
	/// back to BtnGetRewPressed.
	/// </summary>
	protected void CreateItems()
	{
		achieveItemList = new List< AchieveItem >();

		for ( int i=0; i<Singleton< TCDataMgr >.Instance.achieveDataList.Count; i++ ) {
			GameObject go = 
			( GameObject ) Instantiate( prfAchieveItem );
			go.transform.SetParent( trfTblAchieve );
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;

			achieveItemList.Add( go.GetComponent< AchieveItem >() );
			achieveItemList[ i ].index = i;
			achieveItemList[ i ].cmpAchieveMgr = this;
			achieveItemList[ i ].SetSound( asGetDia );
			achieveItemList[ i ].ChangeLanguage();
			achieveItemList[ i ].SetName( string.Format( "{0}({1:#,0})",  LocalizationText.GetText( Singleton< TCDataMgr >.Instance.achieveDataList[ i ].Name ), Singleton< TCDataMgr >.Instance.achieveDataList[ i ].Level ) );
			achieveItemList[ i ].SetDesc( Singleton< StringCombineMgr >.Instance.GetCondText( Singleton< TCDataMgr >.Instance.achieveDataList[ i ].CondType, Singleton< TCDataMgr >.Instance.achieveDataList[ i ].TargetCond ) );
			achieveItemList[ i ].SetRew( Singleton< TCDataMgr >.Instance.achieveDataList[ i ].RewCnt );


			ulong curcond = GetCurCond( Singleton< TCDataMgr >.Instance.achieveDataList[ i ].CondType );
			// Reconciles the stored state with live progress in both directions: 0 becomes 1 once
			// the target is reached, and 1 goes back to 0 if progress is now below it. Entries
			// with IHave 2 are left alone.
			if ( Singleton< TCDataMgr >.Instance.achieveDataList[ i ].IHave == 0 ) {
				if ( curcond >= Singleton< TCDataMgr >.Instance.achieveDataList[ i ].TargetCond ) {
					Singleton< TCDataMgr >.Instance.achieveDataList[ i ].IHave = 1;
					cmpConnectDBMgr.UpdateAchieveData( Singleton< TCDataMgr >.Instance.achieveDataList[ i ] );
				}
			} else if ( Singleton< TCDataMgr >.Instance.achieveDataList[ i ].IHave == 1 ) {
				if ( curcond < Singleton< TCDataMgr >.Instance.achieveDataList[ i ].TargetCond ) {
					Singleton< TCDataMgr >.Instance.achieveDataList[ i ].IHave = 0;
					cmpConnectDBMgr.UpdateAchieveData( Singleton< TCDataMgr >.Instance.achieveDataList[ i ] );
				}
			}
			achieveItemList[ i ].SetBtnAvailable( Singleton< TCDataMgr >.Instance.achieveDataList[ i ].IHave );
			achieveItemList[ i ].SetProgress( curcond, Singleton< TCDataMgr >.Instance.achieveDataList[ i ].TargetCond );

			// Counted after the reconciliation, so the badge matches the saved states.
			if ( Singleton< TCDataMgr >.Instance.achieveDataList[ i ].IHave == 1 ) iAvailCount++;
		}
		tblAchieve.repositionNow = true;

		// Scrolling is on only when there are more rows than fit in the view.
		svAchieve.enabled = ( iMaxCellCount < Singleton< TCDataMgr >.Instance.achieveDataList.Count );

		CheckAvailCount();
	}

	/// <summary>
	/// Re-runs the same two-way reconciliation on existing rows and adjusts iAvailCount by ±1 for
	/// each change, so it stays in step without a recount.
	/// </summary>
	public void ReInitItems()
	{
		for ( int i=0; i<Singleton< TCDataMgr >.Instance.achieveDataList.Count; i++ ) {
			ulong curcond = GetCurCond( Singleton< TCDataMgr >.Instance.achieveDataList[ i ].CondType );
			
			achieveItemList[ i ].SetProgress( curcond, Singleton< TCDataMgr >.Instance.achieveDataList[ i ].TargetCond );
			
			if ( Singleton< TCDataMgr >.Instance.achieveDataList[ i ].IHave == 0 ) {
				if ( curcond >= Singleton< TCDataMgr >.Instance.achieveDataList[ i ].TargetCond ) {
					Singleton< TCDataMgr >.Instance.achieveDataList[ i ].IHave = 1;
					cmpConnectDBMgr.UpdateAchieveData( Singleton< TCDataMgr >.Instance.achieveDataList[ i ] );

					achieveItemList[ i ].SetBtnAvailable( 1 );
					iAvailCount++;
				}
			} else if ( Singleton< TCDataMgr >.Instance.achieveDataList[ i ].IHave == 1 ) {
				if ( curcond < Singleton< TCDataMgr >.Instance.achieveDataList[ i ].TargetCond ) {
					Singleton< TCDataMgr >.Instance.achieveDataList[ i ].IHave = 0;
					cmpConnectDBMgr.UpdateAchieveData( Singleton< TCDataMgr >.Instance.achieveDataList[ i ] );

					achieveItemList[ i ].SetBtnAvailable( 0 );
					iAvailCount--;
				}
			}
		}
		CheckAvailCount();
	}

	/// <summary>
	/// Refreshes the single row for one condition type and only ever moves an entry from 0 to 1.
	/// Its position comes from GetCurCondIndex, so the data list must be ordered to match that
	/// mapping.
	/// </summary>
	public void ReInitItem( int icondtype )
	{
		if ( achieveItemList == null ) return;

		int index = GetCurCondIndex( icondtype );
		if ( index < 0 || index >= achieveItemList.Count ) return;
		if ( Singleton< TCDataMgr >.Instance.achieveDataList[ index ].IHave != 0 ) return;

		ulong curcond = GetCurCond( icondtype );
			
		achieveItemList[ index ].SetProgress( curcond, Singleton< TCDataMgr >.Instance.achieveDataList[ index ].TargetCond );
			
		if ( curcond >= Singleton< TCDataMgr >.Instance.achieveDataList[ index ].TargetCond ) {
			Singleton< TCDataMgr >.Instance.achieveDataList[ index ].IHave = 1;
			cmpConnectDBMgr.UpdateAchieveData( Singleton< TCDataMgr >.Instance.achieveDataList[ index ] );
			
			achieveItemList[ index ].SetBtnAvailable( 1 );
			iAvailCount++;
			
			CheckAvailCount();
		}
	}

	public void BtnGetRewPressed( int index )
	{
		if ( bLoading ) return;
		// Guards the upper bound of the data list; the rows were created one per data entry.
		if ( index >= Singleton< TCDataMgr >.Instance.achieveDataList.Count ) return;

		bLoading = true;
		
		Singleton< GameMoneyMgr >.Instance.AddDiamond( Singleton< TCDataMgr >.Instance.achieveDataList[ index ].RewCnt );
		cmpUIGame.SetGameDiamond();
		iAvailCount--;

		ulong curcond = GetCurCond( Singleton< TCDataMgr >.Instance.achieveDataList[ index ].CondType );
		
		// A MaxLevel of 0 means no cap. When the cap is reached the entry becomes 2 (finished),
		// and its name and target are not updated.
		if ( Singleton< TCDataMgr >.Instance.achieveDataList[ index ].MaxLevel > 0 && Singleton< TCDataMgr >.Instance.achieveDataList[ index ].Level >= Singleton< TCDataMgr >.Instance.achieveDataList[ index ].MaxLevel ) {
			Singleton< TCDataMgr >.Instance.achieveDataList[ index ].IHave = 2;
		}
		else {
			Singleton< TCDataMgr >.Instance.achieveDataList[ index ].Level++;
			if ( Singleton< TCDataMgr >.Instance.achieveDataList[ index ].Level > 3 ) {
				// Targets for level 4 and above grow linearly. For example, with BaseCond3 100 and
				// AddCond 50, level 5 gives 100 + 2×50 = 200. Level 3 uses BaseCond3, and levels
				// below 3 use BaseCond2.
				Singleton< TCDataMgr >.Instance.achieveDataList[ index ].TargetCond = ( ulong ) Singleton< TCDataMgr >.Instance.achieveDataList[ index ].BaseCond3 + ( ulong ) ( Singleton< TCDataMgr >.Instance.achieveDataList[ index ].Level - 3 ) * ( ulong ) Singleton< TCDataMgr >.Instance.achieveDataList[ index ].AddCond;
			} else if ( Singleton< TCDataMgr >.Instance.achieveDataList[ index ].Level == 3 ) {
				Singleton< TCDataMgr >.Instance.achieveDataList[ index ].TargetCond = ( ulong ) Singleton< TCDataMgr >.Instance.achieveDataList[ index ].BaseCond3;
			} else {
				Singleton< TCDataMgr >.Instance.achieveDataList[ index ].TargetCond = ( ulong ) Singleton< TCDataMgr >.Instance.achieveDataList[ index ].BaseCond2;
			}

			// Progress already counted toward the old target may already meet the new one, so the
			// entry stays claimable and is counted again.
			if ( curcond >= Singleton< TCDataMgr >.Instance.achieveDataList[ index ].TargetCond ) {//다음 단계도 이미 획득한 경우
				Singleton< TCDataMgr >.Instance.achieveDataList[ index ].IHave = 1;
				iAvailCount++;
			}
			else {
				Singleton< TCDataMgr >.Instance.achieveDataList[ index ].IHave = 0;
			}
			achieveItemList[ index ].SetName( string.Format( "{0}({1:#,0})", LocalizationText.GetText( Singleton< TCDataMgr >.Instance.achieveDataList[ index ].Name ), Singleton< TCDataMgr >.Instance.achieveDataList[ index ].Level ) );
			achieveItemList[ index ].SetDesc( Singleton< StringCombineMgr >.Instance.GetCondText( Singleton< TCDataMgr >.Instance.achieveDataList[ index ].CondType, Singleton< TCDataMgr >.Instance.achieveDataList[ index ].TargetCond ) );
			achieveItemList[ index ].SetProgress( GetCurCond( Singleton< TCDataMgr >.Instance.achieveDataList[ index ].CondType ), Singleton< TCDataMgr >.Instance.achieveDataList[ index ].TargetCond );
		}
		achieveItemList[ index ].SetBtnAvailable( Singleton< TCDataMgr >.Instance.achieveDataList[ index ].IHave );
	
		// A single save covers both the finished and the levelled-up cases.
		cmpConnectDBMgr.UpdateAchieveData( Singleton< TCDataMgr >.Instance.achieveDataList[ index ] );	
		achieveItemList[ index ].ShowRewEfc();

		CheckAvailCount();

		// 위로 올림				
		float f_index_pos	= ( index - iMaxCellCount + 1 ) * ( fCellHeight * -1 ) + fSvOffset;
		float f_curr_clip	= panelAchieve.clipOffset.y;
		
		// 아래로 내림
		float f_new_col_pos = index * fCellHeight * -1;

		// With a clip offset of −100, −100 > −250, so the list moves by 150. A clip offset below
		// −600 moves it the other way, by the gap to the row's top.
		if ( f_curr_clip > f_index_pos ) {
				svAchieve.MoveRelative( new Vector3( 0, f_curr_clip - f_index_pos, 0 ) );
		} else if ( f_curr_clip < f_new_col_pos ) {//현재 화면 바깥에 있으면
			svAchieve.MoveRelative( new Vector3( 0, f_curr_clip - f_new_col_pos, 0 ) );
		}

		bLoading = false;
	}

	/// <summary>
	/// Maps a condition type to the player's live progress value; unknown types give 0, which never
	/// reaches a non-zero target.
	/// </summary>
	protected ulong GetCurCond( int icondtype )
	{
		switch ( icondtype ) {
		case TYPE_Ads:
			return TCDataMgr.playData.AdsCount;
		case TYPE_Drink:
			return TCDataMgr.playData.DrinkCount;
		case TYPE_Costume:
			return ( ulong ) Singleton< TCDataMgr >.Instance.iCustomCount;
		case TYPE_Mission:
			return Singleton< TCDataMgr >.Instance.iMissionCountMax;
		case TYPE_CookLv:
			return ( ulong ) TCDataMgr.playData.CookLevelMax;
		case TYPE_Card:
			return Singleton< TCDataMgr >.Instance.iCardAllCount;
		case TYPE_Kitchen:
			return ( ulong ) Singleton< TCDataMgr >.Instance.iKitchenCount;
		case TYPE_Skill:
			return Singleton< TCDataMgr >.Instance.iSkillCount;
		case TYPE_Contest:
			return ( ulong ) TCDataMgr.subData.ContestRoundMax;
		}
		
		return 0;
	}

	/// <summary>
	/// Fixed position in the data list for each condition type; −1 for unknown types makes
	/// ReInitItem return.
	/// </summary>
	protected int GetCurCondIndex( int icondtype )
	{
		switch ( icondtype ) {
		case TYPE_CookLv:
			return 0;
		case TYPE_Mission:
			return 1;
		case TYPE_Skill:
			return 2;
		case TYPE_Drink:
			return 3;
		case TYPE_Ads:
			return 4;
		case TYPE_Costume:
			return 5;
		case TYPE_Kitchen:
			return 6;
		case TYPE_Card:
			return 7;
		case TYPE_Contest:
			return 8;
		}
		return -1;
	}

	protected void CheckAvailCount()
	{ 
		// Shows the badge while at least one reward is claimable.
		cmpUIGame.SetMenuBadge( 10, iAvailCount > 0 );
	}
}
