/*
 * Carries a status result as two integers, success and errorcode.
 */
namespace IxveTor
{
    public class StatusResponse
    {
        public StatusResponse() {}
        public int success { get; set; }
        public int errorcode { get; set; }
    }
}
