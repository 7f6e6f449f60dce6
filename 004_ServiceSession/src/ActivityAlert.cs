/*
 * Carries the subject and body text sent out with a session activity alert.
 */
namespace Service.Session
{
    public class ActivityAlert
    {
        public string Subject { get; set; }
        public string Body { get; set; }
    }
}
