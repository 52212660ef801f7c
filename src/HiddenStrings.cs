// Stand-ins for three tables of hidden strings that this source does not hold: StatusStrings
// (read by ArgumentChecker), EncodedTextLoader7 (Logger) and EncodedTextLoader9
// (ResourceExtractor). Like the ResourceText classes in stdafx.cs, the real tables keep their
// texts encoded; by the project's rules they are neither decoded nor replaced by plain text, so
// every lookup here returns an empty string. README.md says what that costs each caller.
namespace LCARS_Terminal
{
	internal static class StatusStrings
	{
		internal static string GetStatusText(int key, int start, int length)
		{
			return string.Empty;
		}
	}

	internal static class EncodedTextLoader7
	{
		internal static string DecodeString(int key, int start, int length)
		{
			return string.Empty;
		}
	}

	internal static class EncodedTextLoader9
	{
		internal static string DecodeString(int key, int start, int length)
		{
			return string.Empty;
		}
	}
}
