/*
 * Plain data carriers for analytics and marketing calls, with no logic beyond their defaults.
 * FiveRocksFuncInfo describes one call, chosen by FuncKind, and carries user, event-tracking and
 * purchase fields. IGAWorks_Function does the same through FunctionKind, for user, conversion,
 * coupon and local push options. Each constructor gives every field a neutral value, so a caller
 * only sets the fields that one call uses.
 */
using UnityEngine;

namespace DORTATIA
{
	public class FiveRocksFuncInfo
    {
		/// <summary>
		/// Selects which call the rest of the fields serve; it is NONE until a caller sets it.
		/// </summary>
		public FIVEROCKS_FUNCTION	FuncKind;

		public string				DataVersion;
		public string				UserID;
		public int					UserLvl;
		public int					FriendCount;
		public int					VariableIndex;
		public string				Value;
		public string				PlaceMent;

		public string				TrackEventName;
		public string				TrackCategoryName;
		public string				TrackParameter_1;
		public string				TrackParameter_2;
		public string				TrackValueName_1;
		public string				TrackValueName_2;
		public string				TrackValueName_3;
		public long					TrackValue_1;
		public long					TrackValue_2;
		public long					TrackValue_3;
		public long					TrackValue;

		public string				ProductID;
		public string				CurrencyCode;
		public double				ProductPrice;
		public string				CampaignID;

		/// <summary>
		/// UserLvl, FriendCount and VariableIndex start at -1 so that "not given" differs from a
		/// real 0. The Track numbers and ProductPrice start at 0. Every string starts empty rather
		/// than null.
		/// </summary>
		public FiveRocksFuncInfo()
        {
			FuncKind			= FIVEROCKS_FUNCTION.NONE;

			DataVersion			= string.Empty;
			UserID				= string.Empty;
			UserLvl				= -1;
			FriendCount			= -1;
			VariableIndex		= -1;
			Value				= string.Empty;
			PlaceMent			= string.Empty;

			TrackEventName		= string.Empty;
			TrackCategoryName	= string.Empty;
			TrackParameter_1	= string.Empty;
			TrackParameter_2	= string.Empty;
			TrackValueName_1	= string.Empty;
			TrackValueName_2	= string.Empty;
			TrackValueName_3	= string.Empty;
			TrackValue_1		= 0;
			TrackValue_2		= 0;
			TrackValue_3		= 0;
			TrackValue			= 0;
			ProductID			= string.Empty;
			CurrencyCode		= string.Empty;
			ProductPrice		= 0.0;
			CampaignID			= string.Empty;
		}
    }

	/// <summary>
	/// Holds the category, event, parameter and placement names as strings. The constructor sets
	/// all five to empty.
	/// </summary>
	public class FIVEROCKS_STRING
    {
		public string				CategoryName;
		public string				EventName;
		public string				Parameter_1_Name;
		public string				Parameter_2_Name;
		public string				PlaceMentName;

		public FIVEROCKS_STRING()
        {
			CategoryName		= string.Empty;
			EventName			= string.Empty;
			Parameter_1_Name	= string.Empty;
			Parameter_2_Name	= string.Empty;
			PlaceMentName		= string.Empty;
		}
    }

	public static class TABJOY_CONVERT
	{
		public static FIVEROCKS_STRING			GetFiveRocksString(FIVEROCKS_CATEGORY Cate = FIVEROCKS_CATEGORY.NONE, FIVEROCKS_EVENT Event = FIVEROCKS_EVENT.NONE, int Param1 = -1, int Param2 = -1)
        {
			FIVEROCKS_STRING FiveRocksString = new FIVEROCKS_STRING();

			return FiveRocksString;
        }
    }

	/// <summary>
	/// Fields under the Korean headings group user data, conversion data, coupon options and local
	/// push settings. The BigText_ fields form a second push setup that parallels the ClientPush_
	/// fields.
	/// </summary>
	public class IGAWorks_Function
    {
		public IGAWORKS_FUNCTIONS			FunctionKind;

		// 특정 사용자 정보
		public string						UserId;
		public int							UserAge;
		public bool							bMale;

		// 전환 정보
		public string						FirstTimeExp;
		public string						Retention;
		public string						BuyInfo;

		// 프로모션 효과(ex. 쿠폰 통한 재구매) 확인
		public string						CrossPopUpOpen;

		// 쿠폰 사용 시 기본 Dialog 노출 여부
		public bool							bShowResultMsgToast;

		// 쿠폰 사용 시 커스텀한 Dialog 노출하기
		public string						CustomCouponText;

		// 클라이언트 Push (Dialog)
		public long							ClientPush_ShowTime;
		public string						ClientPush_ContentText;
		public int							EventID;
		public bool							AlwaysIsShow;
		public long							BigText_Push_ShowTime;
		public string						BigText_Content_Text;
		public string						BigText_BigContent_Title;
		public string						BigText_Text;
		public string						BigText_SummaryText;
		public int							BigText_EventID;
		public bool							BigText_AlwaysIsShow;
		public bool							bEnableServiece;

		/// <summary>
		/// EventID and BigText_EventID default to -1. The remaining numbers default to 0, and every
		/// flag, including bEnableServiece, defaults to false. So each option stays off until a
		/// caller turns it on.
		/// </summary>
		public IGAWorks_Function()
        {
			FunctionKind				= IGAWORKS_FUNCTIONS.NONE;
			UserId						= string.Empty;
			UserAge						= 0;
			bMale						= false;
			FirstTimeExp				= string.Empty;
			Retention					= string.Empty;
			BuyInfo						= string.Empty;
			CrossPopUpOpen				= string.Empty;
			bShowResultMsgToast			= false;
			CustomCouponText			= string.Empty;
			ClientPush_ShowTime			= 0;
			ClientPush_ContentText		= string.Empty;
			EventID						= -1;
			AlwaysIsShow				= false;
			BigText_Push_ShowTime		= 0;
			BigText_Content_Text        = string.Empty;
			BigText_BigContent_Title	= string.Empty;
			BigText_Text				= string.Empty;
			BigText_SummaryText			= string.Empty;
			BigText_EventID				= -1;
			BigText_AlwaysIsShow		= false;
			bEnableServiece				= false;
		}
    }
}
