/*
 * Turns triples of integers into strings read from embedded assembly resources, and checks method
 * arguments by throwing ArgumentException with messages built from such lookups. Seven static
 * classes share one decoding routine that differs only in its constants and resource name. Each
 * routine un-masks the key and returns a cached string if it has one. Otherwise it reads the whole
 * resource, derives a start offset and byte count from its arguments, XORs that slice with a
 * seeded pseudo-random mask and decodes it as UTF-16. Each class owns its own lock and cache, and
 * ArgumentChecker sends every failure through Fail, which gets its default text from
 * StatusStrings.GetStatusText.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
namespace LCARS_Terminal{
/// <summary>
/// Decodes strings from one embedded resource: callers pass three encoded integers and get back
/// text, which is then kept in a static cache that this class never clears.
/// </summary>
static internal class ResourceTextLookup{
  /// <summary>
  /// Guards both the cache and the decode path, so two threads asking for the same key cannot both
  /// reach ht.Add with it.
  /// </summary>
  private static readonly object lockobj = new object();
  /// <summary>
  /// Cache from un-masked key to decoded string; created on the first miss and touched only inside
  /// the lock.
  /// </summary>
  private static Dictionary<int, string> ht;
  internal static string GetText(int Key, int Start, int Length)
  {
    lock (lockobj)
    {
      // XOR with a fixed constant is one-to-one, so distinct Keys still map to distinct cache
      // entries and distinct mask seeds.
      int key = Key ^ 59258088;
      if (ht != null && ht.ContainsKey(key))
      {
        return ht[key];
      }
      Assembly asm = Assembly.GetExecutingAssembly();
      byte[] buffer;
      // The whole resource is read into memory on every cache miss, not just the requested slice;
      // if the named resource is absent, GetManifestResourceStream returns null and the Length
      // access throws.
      using (System.IO.Stream stream = asm.GetManifestResourceStream("3e9f3743fdff4f1c88440ba1a2efdbb4"))
      {
        buffer = new byte[stream.Length];
        stream.Read(buffer, 0, Convert.ToInt32(stream.Length));
      }
      int pos = Start;
      // The start offset depends on the assembly's public key token: with an 8-byte token, its two
      // 32-bit halves are XORed together and applied to Start, so the same arguments point
      // elsewhere if the assembly carries a different key.
      byte[] guidBytes = asm.GetName().GetPublicKeyToken();
      if (guidBytes != null && guidBytes.Length == 8)
      {
        int guidKey1 = BitConverter.ToInt32(guidBytes, 0);
        int guidKey2 = BitConverter.ToInt32(guidBytes, 4);
        pos ^= (guidKey1 ^ guidKey2);
      }
      else
      {
        // Without an 8-byte token, a fixed class constant un-masks Start instead.
        pos ^= 704578053;
      }
      // The byte count is masked too; for example, passing Length equal to this constant XOR 20
      // gives len 20, which decodes to 10 UTF-16 characters.
      int len = Length ^ 1612454262;
      byte[] data = new byte[len];
      int dataPos = 0;
      // Copies buffer[pos, pos+len) into data; pos and len must describe a range inside the
      // resource, or the indexing throws IndexOutOfRangeException.
      for (int i = pos; i < pos + len; i++)
      {
        data[dataPos++] = buffer[i];
      }
      byte[] mask = new byte[len];
      // Seeding Random with the un-masked key makes the mask repeatable for that key, so XORing
      // the stored bytes with the same mask recovers the plain bytes.
      Random random = new Random(key);
      random.NextBytes(mask);
      for (int i = 0; i < len; i++)
      {
        data[i] ^= mask[i];
      }
      // Encoding.Unicode reads the un-masked bytes as little-endian UTF-16, two bytes per
      // character.
      string result = Encoding.Unicode.GetString(data);
      if (ht == null)
      {
        ht = new Dictionary<int, string>();
      }
      // Add cannot meet an existing key here, because the ContainsKey check and this insert happen
      // under the same lock.
      ht.Add(key, result);
      return result;
    }
  }
}
}
namespace LCARS_Terminal{
/// <summary>
/// Same decoding routine as ResourceTextLookup, but with its own resource, constants, lock and
/// cache; its three arguments are un-masked with this class's constants, so they must be produced
/// for this class.
/// </summary>
static internal class ResourceTextIndex{
  private static readonly object lockobj = new object();
  private static Dictionary<int, string> ht;
  internal static string GetText(int Key, int Start, int Length)
  {
    lock (lockobj)
    {
      int key = Key ^ 1895383819;
      if (ht != null && ht.ContainsKey(key))
      {
        return ht[key];
      }
      Assembly asm = Assembly.GetExecutingAssembly();
      byte[] buffer;
      using (System.IO.Stream stream = asm.GetManifestResourceStream("ebef996c466f434facf07be24803b755"))
      {
        buffer = new byte[stream.Length];
        stream.Read(buffer, 0, Convert.ToInt32(stream.Length));
      }
      int pos = Start;
      byte[] guidBytes = asm.GetName().GetPublicKeyToken();
      if (guidBytes != null && guidBytes.Length == 8)
      {
        int guidKey1 = BitConverter.ToInt32(guidBytes, 0);
        int guidKey2 = BitConverter.ToInt32(guidBytes, 4);
        pos ^= (guidKey1 ^ guidKey2);
      }
      else
      {
        pos ^= 745015343;
      }
      int len = Length ^ 619920451;
      byte[] data = new byte[len];
      int dataPos = 0;
      for (int i = pos; i < pos + len; i++)
      {
        data[dataPos++] = buffer[i];
      }
      byte[] mask = new byte[len];
      Random random = new Random(key);
      random.NextBytes(mask);
      for (int i = 0; i < len; i++)
      {
        data[i] ^= mask[i];
      }
      string result = Encoding.Unicode.GetString(data);
      if (ht == null)
      {
        ht = new Dictionary<int, string>();
      }
      ht.Add(key, result);
      return result;
    }
  }
}
}
namespace LCARS_Terminal{
/// <summary>
/// Same decoding routine as ResourceTextLookup, with its own resource name, XOR constants, lock and
/// cache.
/// </summary>
static internal class ResourceTextMap{
  private static readonly object lockobj = new object();
  private static Dictionary<int, string> ht;
  internal static string GetText(int Key, int Start, int Length)
  {
    lock (lockobj)
    {
      int key = Key ^ 1853359643;
      if (ht != null && ht.ContainsKey(key))
      {
        return ht[key];
      }
      Assembly asm = Assembly.GetExecutingAssembly();
      byte[] buffer;
      using (System.IO.Stream stream = asm.GetManifestResourceStream("560f9dd8c31b445cbda93e32b77d3e47"))
      {
        buffer = new byte[stream.Length];
        stream.Read(buffer, 0, Convert.ToInt32(stream.Length));
      }
      int pos = Start;
      byte[] guidBytes = asm.GetName().GetPublicKeyToken();
      if (guidBytes != null && guidBytes.Length == 8)
      {
        int guidKey1 = BitConverter.ToInt32(guidBytes, 0);
        int guidKey2 = BitConverter.ToInt32(guidBytes, 4);
        pos ^= (guidKey1 ^ guidKey2);
      }
      else
      {
        pos ^= 461680773;
      }
      int len = Length ^ 1104717623;
      byte[] data = new byte[len];
      int dataPos = 0;
      for (int i = pos; i < pos + len; i++)
      {
        data[dataPos++] = buffer[i];
      }
      byte[] mask = new byte[len];
      Random random = new Random(key);
      random.NextBytes(mask);
      for (int i = 0; i < len; i++)
      {
        data[i] ^= mask[i];
      }
      string result = Encoding.Unicode.GetString(data);
      if (ht == null)
      {
        ht = new Dictionary<int, string>();
      }
      ht.Add(key, result);
      return result;
    }
  }
}
}
namespace LCARS_Terminal{
/// <summary>
/// Same decoding routine as ResourceTextLookup; its arguments are un-masked with this class's own
/// constants and cached separately.
/// </summary>
static internal class ResourceTextStore{
  private static readonly object lockobj = new object();
  private static Dictionary<int, string> ht;
  internal static string GetText(int Key, int Start, int Length)
  {
    lock (lockobj)
    {
      int key = Key ^ 2055932361;
      if (ht != null && ht.ContainsKey(key))
      {
        return ht[key];
      }
      Assembly asm = Assembly.GetExecutingAssembly();
      byte[] buffer;
      using (System.IO.Stream stream = asm.GetManifestResourceStream("f609379a6a054bc287f5c19c2e88a6c2"))
      {
        buffer = new byte[stream.Length];
        stream.Read(buffer, 0, Convert.ToInt32(stream.Length));
      }
      int pos = Start;
      byte[] guidBytes = asm.GetName().GetPublicKeyToken();
      if (guidBytes != null && guidBytes.Length == 8)
      {
        int guidKey1 = BitConverter.ToInt32(guidBytes, 0);
        int guidKey2 = BitConverter.ToInt32(guidBytes, 4);
        pos ^= (guidKey1 ^ guidKey2);
      }
      else
      {
        pos ^= 779877503;
      }
      int len = Length ^ 859326300;
      byte[] data = new byte[len];
      int dataPos = 0;
      for (int i = pos; i < pos + len; i++)
      {
        data[dataPos++] = buffer[i];
      }
      byte[] mask = new byte[len];
      Random random = new Random(key);
      random.NextBytes(mask);
      for (int i = 0; i < len; i++)
      {
        data[i] ^= mask[i];
      }
      string result = Encoding.Unicode.GetString(data);
      if (ht == null)
      {
        ht = new Dictionary<int, string>();
      }
      ht.Add(key, result);
      return result;
    }
  }
}
}
namespace LCARS_Terminal{
/// <summary>
/// Same decoding routine as ResourceTextLookup, with a separate resource, constants, lock and
/// cache.
/// </summary>
static internal class ResourceTextTable{
  private static readonly object lockobj = new object();
  private static Dictionary<int, string> ht;
  internal static string GetText(int Key, int Start, int Length)
  {
    lock (lockobj)
    {
      int key = Key ^ 520971996;
      if (ht != null && ht.ContainsKey(key))
      {
        return ht[key];
      }
      Assembly asm = Assembly.GetExecutingAssembly();
      byte[] buffer;
      using (System.IO.Stream stream = asm.GetManifestResourceStream("19c251dbd85744398cd35db03eec70a5"))
      {
        buffer = new byte[stream.Length];
        stream.Read(buffer, 0, Convert.ToInt32(stream.Length));
      }
      int pos = Start;
      byte[] guidBytes = asm.GetName().GetPublicKeyToken();
      if (guidBytes != null && guidBytes.Length == 8)
      {
        int guidKey1 = BitConverter.ToInt32(guidBytes, 0);
        int guidKey2 = BitConverter.ToInt32(guidBytes, 4);
        pos ^= (guidKey1 ^ guidKey2);
      }
      else
      {
        pos ^= 841856442;
      }
      int len = Length ^ 1162112380;
      byte[] data = new byte[len];
      int dataPos = 0;
      for (int i = pos; i < pos + len; i++)
      {
        data[dataPos++] = buffer[i];
      }
      byte[] mask = new byte[len];
      Random random = new Random(key);
      random.NextBytes(mask);
      for (int i = 0; i < len; i++)
      {
        data[i] ^= mask[i];
      }
      string result = Encoding.Unicode.GetString(data);
      if (ht == null)
      {
        ht = new Dictionary<int, string>();
      }
      ht.Add(key, result);
      return result;
    }
  }
}
}
namespace LCARS_Terminal{
/// <summary>
/// Same decoding routine as ResourceTextLookup; its cache and lock are not shared with the other
/// classes.
/// </summary>
static internal class ResourceTextBook{
  private static readonly object lockobj = new object();
  private static Dictionary<int, string> ht;
  internal static string GetText(int Key, int Start, int Length)
  {
    lock (lockobj)
    {
      int key = Key ^ 427470236;
      if (ht != null && ht.ContainsKey(key))
      {
        return ht[key];
      }
      Assembly asm = Assembly.GetExecutingAssembly();
      byte[] buffer;
      using (System.IO.Stream stream = asm.GetManifestResourceStream("bf407b0dd9de47edabae147b350292c9"))
      {
        buffer = new byte[stream.Length];
        stream.Read(buffer, 0, Convert.ToInt32(stream.Length));
      }
      int pos = Start;
      byte[] guidBytes = asm.GetName().GetPublicKeyToken();
      if (guidBytes != null && guidBytes.Length == 8)
      {
        int guidKey1 = BitConverter.ToInt32(guidBytes, 0);
        int guidKey2 = BitConverter.ToInt32(guidBytes, 4);
        pos ^= (guidKey1 ^ guidKey2);
      }
      else
      {
        pos ^= 1224762504;
      }
      int len = Length ^ 394760399;
      byte[] data = new byte[len];
      int dataPos = 0;
      for (int i = pos; i < pos + len; i++)
      {
        data[dataPos++] = buffer[i];
      }
      byte[] mask = new byte[len];
      Random random = new Random(key);
      random.NextBytes(mask);
      for (int i = 0; i < len; i++)
      {
        data[i] ^= mask[i];
      }
      string result = Encoding.Unicode.GetString(data);
      if (ht == null)
      {
        ht = new Dictionary<int, string>();
      }
      ht.Add(key, result);
      return result;
    }
  }
}
}
namespace LCARS_Terminal{
/// <summary>
/// Same decoding routine as ResourceTextLookup, reading its own resource with its own constants and
/// cache.
/// </summary>
static internal class ResourceTextSet{
  private static readonly object lockobj = new object();
  private static Dictionary<int, string> ht;
  internal static string GetText(int Key, int Start, int Length)
  {
    lock (lockobj)
    {
      int key = Key ^ 671996782;
      if (ht != null && ht.ContainsKey(key))
      {
        return ht[key];
      }
      Assembly asm = Assembly.GetExecutingAssembly();
      byte[] buffer;
      using (System.IO.Stream stream = asm.GetManifestResourceStream("75705b540eda49ecb21572bb8cc93be2"))
      {
        buffer = new byte[stream.Length];
        stream.Read(buffer, 0, Convert.ToInt32(stream.Length));
      }
      int pos = Start;
      byte[] guidBytes = asm.GetName().GetPublicKeyToken();
      if (guidBytes != null && guidBytes.Length == 8)
      {
        int guidKey1 = BitConverter.ToInt32(guidBytes, 0);
        int guidKey2 = BitConverter.ToInt32(guidBytes, 4);
        pos ^= (guidKey1 ^ guidKey2);
      }
      else
      {
        pos ^= 1360236047;
      }
      int len = Length ^ 1457555120;
      byte[] data = new byte[len];
      int dataPos = 0;
      for (int i = pos; i < pos + len; i++)
      {
        data[dataPos++] = buffer[i];
      }
      byte[] mask = new byte[len];
      Random random = new Random(key);
      random.NextBytes(mask);
      for (int i = 0; i < len; i++)
      {
        data[i] ^= mask[i];
      }
      string result = Encoding.Unicode.GetString(data);
      if (ht == null)
      {
        ht = new Dictionary<int, string>();
      }
      ht.Add(key, result);
      return result;
    }
  }
}
}
namespace LCARS_Terminal
{
	using System;
	/// <summary>
	/// Static argument guards: each check returns quietly on success and otherwise throws
	/// ArgumentException through Fail, joining looked-up text with the argument name or bounds.
	/// </summary>
	public class ArgumentChecker
	{
		/// <summary>
		/// Always throws ArgumentException; when message is null, a looked-up default text is used
		/// instead.
		/// </summary>
		public static void Fail(string message)
		{
			if (message == null)
			{
				message = StatusStrings.GetStatusText(1853232253, 254690631, 847895774);
			}
			throw new ArgumentException(message);
		}

		/// <summary>
		/// Throws when arg is null; a null argName picks a generic message, and otherwise the name
		/// is placed between two looked-up fragments.
		/// </summary>
		public static void CheckNotNull(object arg, string argName)
		{
			if (arg == null)
			{
				if (argName == null)
				{
					ArgumentChecker.Fail(StatusStrings.GetStatusText(913663982, 254690575, 847895696));
					return;
				}
				ArgumentChecker.Fail(StatusStrings.GetStatusText(97673375, 254690667, 847895754) + argName + StatusStrings.GetStatusText(182906811, 254690639, 847895794));
			}
		}

		/// <summary>
		/// The inverse of CheckNotNull: it throws when arg is not null, and picks its message the
		/// same way, by whether argName is null.
		/// </summary>
		public static void CheckNull(object arg, string argName)
		{
			if (arg != null)
			{
				if (argName == null)
				{
					ArgumentChecker.Fail(StatusStrings.GetStatusText(2136560733, 254690689, 847895784));
					return;
				}
				ArgumentChecker.Fail(StatusStrings.GetStatusText(1730756985, 254690797, 847895754) + argName + StatusStrings.GetStatusText(205049617, 254690761, 847895754));
			}
		}

		/// <summary>
		/// Throws when condition is false, using message or, if that is null, a looked-up default.
		/// </summary>
		public static void CheckTrue(bool condition, string message)
		{
			if (!condition)
			{
				ArgumentChecker.Fail((message == null) ? StatusStrings.GetStatusText(110045496, 254690371, 847895704) : message);
			}
		}

		/// <summary>
		/// A bound of zero or below, including the default -1, turns that side of the check off.
		/// For example, with minLength 3 and maxLength 5, "ab" fails the minimum, "abcdef" fails
		/// the maximum and "abcd" passes.
		/// </summary>
		public static void CheckLength(string toCheck, string argName, int minLength = -1, int maxLength = -1)
		{
			if (toCheck != null)
			{
				if (minLength > 0 && toCheck.Length < minLength)
				{
					ArgumentChecker.Fail(StatusStrings.GetStatusText(1821328955, 254691095, 847895754) + argName + StatusStrings.GetStatusText(1459271811, 254691157, 847895784) + minLength);
				}
				if (maxLength > 0 && toCheck.Length > maxLength)
				{
					ArgumentChecker.Fail(StatusStrings.GetStatusText(1170683173, 254690481, 847895754) + argName + StatusStrings.GetStatusText(1406605853, 254690557, 847895786) + maxLength);
				}
			}
			else if (minLength > 0)
			{
				// A null string counts as too short only when a positive minimum is set; with no
				// minimum, null passes.
				ArgumentChecker.Fail(StatusStrings.GetStatusText(1309485259, 254690521, 847895754) + argName + StatusStrings.GetStatusText(2122531142, 254690325, 847895706) + minLength);
			}
		}

		/// <summary>
		/// Accepts the half-open range lowerBound &lt;= value &lt; upperBound: with bounds 0 and
		/// 10, 0 passes but 10 fails. NaN fails every comparison, so it always throws.
		/// </summary>
		public static void CheckRange(double value, double lowerBound, double upperBound, string argName)
		{
			if (lowerBound <= value && value < upperBound)
			{
				return;
			}
			// A null argName leaves the name out of the message; both branches append lowerBound
			// and upperBound using double's string conversion.
			if (argName == null)
			{
				ArgumentChecker.Fail(StatusStrings.GetStatusText(1746275602, 254691203, 847895704) + lowerBound + StatusStrings.GetStatusText(531318497, 254691321, 847895760) + upperBound + StatusStrings.GetStatusText(722105962, 254691323, 847895764));
				return;
			}
			ArgumentChecker.Fail(StatusStrings.GetStatusText(243163114, 254691303, 847895754) + argName + StatusStrings.GetStatusText(1409175943, 254691123, 847895802) + lowerBound + StatusStrings.GetStatusText(1239936724, 254691113, 847895760) + upperBound + StatusStrings.GetStatusText(648498646, 254691115, 847895764));
		}
	}
}
