/*
 * Request bodies: one with app key, device id and device type, one with only the app key, and one
 * that adds a zone group id.
 */
namespace HotFix
{
    public class SendToLoginData
    {
        public string appkey { get; set; }
        public string deviceId { get; set; }
        public string deviceType { get; set; }
    }
    
    public class SendToLoginData1
    {
        public string appkey { get; set; }
    }

    public class SendToLoginData2
    {
        public string appkey { get; set; }
        public int zoneGroupId { get; set; }
        
    }
}
