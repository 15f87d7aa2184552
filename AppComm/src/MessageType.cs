/*
 * Message severity kinds, with Info as zero and Question last.
 */
namespace Pelrimex.AppComm
{
	public enum MessageType
	{
		Info = 0,
		Warning,
		Error,
		Question
	}
}
