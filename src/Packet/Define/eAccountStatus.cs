namespace Packet.Define
{
    /// <summary>
    /// Account status values stored in the DB; Max marks the end of the range.
    /// </summary>
    public enum eAccountStatus
    {
        Membership = 0, // 정상 회원
        Sanctions = 1, // 이용 정지
        PermanentExpulsion = 2, // 영구 제명 (이용 제한)
        TerminateMembership = 3, // 회원 탈퇴 상태
        DeleteAccountInfo = 4, // 다른 회원 정보 또는 DB로 부터 회원 삭제 요청
        Max,
    }
}
