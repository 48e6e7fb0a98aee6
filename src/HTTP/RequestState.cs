/*
 * Declares an enum of progress states for a request.
 */
namespace HTTP
{
	public enum RequestState
	{
		Waiting,
		Reading,
		Done
	}
}
