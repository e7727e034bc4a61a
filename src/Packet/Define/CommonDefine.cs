namespace Packet.Define
{
	/// <summary>
	/// Shared values for DB access, timers, paging, expiry and log formats.
	/// </summary>
	public static class CommonDefine
	{
		public const string DEFAULT_CRYPTO_KEY = "<CRYPTO_KEY_PLACEHOLDER>";

		public const int SEASON_MIN_VALUE = 1; // 시즌 최소값

		/// <summary>
		/// Kept as -1 to mark the upper bound of a DB enum range as unset.
		/// </summary>
		public const int DB_ENUM_MAX_VALUE = -1;

		/// <summary>
		/// Multiplier applied to text lengths for VarChar columns, as in nickname 8 to 16.
		/// </summary>
		public const int DB_VARCHAR_MULTI = 2; // VarChar 길이 추가배수 (필요 시 변경)

		public const string BOOLEAN_STRING_TRUE = "TRUE"; // 일부 표면에 Boolean값을 문자로 저장하는 컬럼을 위한 정의
		public const string BOOLEAN_STRING_FALSE = "FALSE"; // 일부 표면에 Boolean값을 문자로 저장하는 컬럼을 위한 정의

		public const int DB_SYSTEM_ERROR_FIELD_COUNT = 2; // DB 시스템 에러시 리턴 필드 갯수 (에러코드, 메시지)

		public const int DEFAULT_TIMER_INTERVAL = 10; // 기본 타이머 이벤트 간격

		/// <summary>
		/// The comment says milliseconds while the neighbouring intervals are in seconds; check the
		/// caller's unit before changing it.
		/// </summary>
		public const int ADMIN_EVENT_TICK_INTERVAL = 60; // 메세지 확인 인터벌 (ms)
		public const int ADMIN_HIGH_RANKER_TIMER_INTERVAL = 3600; // 3600초(1시간)
		public const int DROP_OUT_GRACE_PERIOD_TIMER_INTERVAL = 1800; // 1800초(30분), 길드 탈퇴 유예기간 확인
		public const int CUSTOM_GOODS_EXPIRE_DATETIME_CHECK_TIMER_INTERVAL = 60; // 60초(1분)
		public const int GAME_SERVER_RELOAD_SYNC_TIMER_INTERVAL = 1800; // 1800초(30분)
		public const int CHAT_SERVER_RELOAD_SYNC_TIMER_INTERVAL = 1800; // 1800초(30분)

		public const int DEFAULT_PACKET_SEQUENCE_NO = 0;
		/// <summary>
		/// A value of -1 means no DB update has been requested yet, so it must stay distinct from
		/// any real sequence number, which starts at 0.
		/// </summary>
		public const int DEFAULT_DATABASE_UPDATE_SEQUENCE_NO = -1; // DB에 반영을 요청한 이후 DB가 시퀀스에 물리는 번호, -1은 DB에 값을 반영요청 하지 않음.

		public const string INDEFINITE_DATETIME = "3000-01-01"; // 무기한으로 강제 탈퇴 (DB에 저장되는 경우를 대비하여 강제탈퇴 일자=NOW() 일시로 처리)

		/// <summary>
		/// Hour 24 rolls over to hour 0 of the next day: add MIDNIGHT_CHECK_ADD_DAY and set the
		/// hour to MIDNIGHT_CONVERT_TIME.
		/// </summary>
		public const int MIDNIGHT_CHECK_TIME = 24;
		public const int MIDNIGHT_CHECK_ADD_DAY = 1;
		public const int MIDNIGHT_CONVERT_TIME = 0;

		public const int MONTH_SEPTEMBER = 12;
		public const int DAYS_THIRTY_ONE = 31;

		public const int INVALID_DB_INDEX = -1; // 유효하지 않은 DB index.

		public const int DEFAULT_DB_SERVER_INDEX = 0;

		public const int DB_DATA_LOAD_FAILURE = 101;

		/// <summary>
		/// The first two CSV lines are headers and are skipped before data rows are read.
		/// </summary>
		public const int CSV_TOP_LINE = 2; // CSV 파일에서 정의되지 않은 헤더 포함된 라인 수.

		public const float DEFAULT_RATIO = 1.0f; // 기본 배율 값

		/// <summary>
		/// A paging count of 0 disables paging, so everything is sent at once.
		/// </summary>
		public const int NOT_LIMIT_PAGING_COUNT = 0; // 갯수 제한 없는 페이징 갯수 값(바로 출력)

		public const int DEFAULT_COLLECTION_PAGING_COUNT = 125; // 컬렉션 파일 한번에 보낼 페이징 갯수 기본값

		public const string FINE_WORD_CHAR = "*"; //욕설 마스킹 글자;

		public const int TRANSACTION_USER_EXPIRE_SECOND = 300; // 5min

		/// <summary>
		/// Format strings take positional arguments; the guild variant takes three, in the order
		/// serial, result code, message.
		/// </summary>
		public const string EXCUTE_GAME_PROCEDURE_FAIL_LOG_STRING = "Cannot excute database procedure (DBResultCode: {0}) ({1})";
		public const string EXCUTE_GUILD_PROCEDURE_FAIL_LOG_STRING = "Cannot excute guild database procedure (Guild_SN: {0}) (DBResultCode: {1}) ({2})";

		public const int CHAT_SERVER_SYSTEM_MESSAGE_KEEP_TIME = 5; // 짧은 시간 안에 똑같은 메세지 전송이 가능하므로 딜레이를 준다. (5초)

		public const int PLAYER_REDIS_DATA_LIFE_TIME = 5400; // seconds (1 hour 30 minutes)

		public const int NOT_FOUND_INDEX = -1;

		/// <summary>
		/// Converts dollars to won by a fixed rate, so 10 dollars counts as 11000 won.
		/// </summary>
		public const int DOLLAR_TO_WON_EXCHANGE_RATE = 1100; // DB에서 달러로 결제를 할 시 원화로 변환하기 위한 값

		public const int MAX_COUNTRY_CODE_STRING_LENGTH = 3;
		public const int MAX_LANGUAGE_CODE_STRING_LENGTH = 5;

		public const int CHAT_PLAYER_KEEP_ALIVE_SEND_TIME = 120;

		/// <summary>
		/// Records that expired within the last 5 minutes are still returned as valid.
		/// </summary>
		public const int EXPRIATION_ALLOW_BONUS_MIN = 5; // 기간 만료 여유 시간(*분 동안 만료된 데이타는 정상적으로 나오게 한다.)
		/// <summary>
		/// Used as the end date for time-limited records that do not expire.
		/// </summary>
		public const string EXPRIATION_MAX_TIME = "9999-12-31 23:59:59"; // 만료 시간이 없는 기간제 정보의 유효 종료 일자

		public const int CHAT_MESSAGE_MAX_LENGTH = 150; // 채팅 메세지 최대 길이

		public const string CM_CODE_FILE_NAME = "code.csv"; // CM 코드 파일 이름
	}
}
