/*
 * Holds a mail index with its name and message text; the default constructor sets empty strings,
 * so neither is null.
 */
namespace GameLib.Data
{
    /// <summary>
    /// 메일 정보를 담은 구조체
    /// </summary>
    public class TXT_MailInfo
    {
        public TXT_MailInfo()
        {
            this.Mail_Index = 0;
            this.Name = string.Empty;
            this.Message = string.Empty;
        }

        public int Mail_Index { get; set; }
        public string Name { get; set; }
        public string Message { get; set; }
    }
}
