// Stand-in for the Playtomic leaderboard client's PResponse (no server here): the outcome of a call.
public class PResponse
{
    public PResponse(bool success, int errorcode, string errormessage)
    {
        this.success = success;
        this.errorcode = errorcode;
        this.errormessage = errormessage;
    }

    public bool success { get; private set; }
    public int errorcode { get; private set; }
    public string errormessage { get; private set; }
}
