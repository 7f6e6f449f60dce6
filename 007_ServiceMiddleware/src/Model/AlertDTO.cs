namespace Service.Middleware.Model
{
    /// <summary>
    /// An alert as the back office names it. The kiosk posts alerts as EventDTO (api/events).
    /// </summary>
    public class AlertDTO
    {
    }
}
