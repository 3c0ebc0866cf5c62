// Stand-in for the Java side of Mono.Android: Java.Lang.Object and the few Java classes the app calls.
using System;
using System.Linq;

namespace Java.Lang
{
	public interface ICharSequence
	{
		string ToString();
	}

	/// <summary>Base of every platform object; wraps plain values the way the implicit conversions do.</summary>
	public class Object : IDisposable
	{
		internal readonly object Value;

		public Object()
		{
		}

		internal Object(object value)
		{
			Value = value;
		}

		public static implicit operator Object(int value) { return new Object(value); }
		public static implicit operator Object(long value) { return new Object(value); }
		public static implicit operator Object(bool value) { return new Object(value); }
		public static implicit operator Object(double value) { return new Object(value); }
		public static implicit operator Object(string value) { return value == null ? null : new Object(value); }
		public static explicit operator int(Object value) { return Convert.ToInt32(value.Value); }
		public static explicit operator string(Object value) { return value == null ? null : value.ToString(); }

		public override string ToString()
		{
			return Value != null ? Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture) : base.ToString();
		}

		/// <summary>
		/// Does nothing here, unlike Mono.Android, where Dispose releases the handle to the Java
		/// object.
		/// </summary>
		public void Dispose()
		{
		}
	}

	public class String : Object, ICharSequence
	{
		public String(string value) : base(value)
		{
		}
	}

	public static class Long
	{
		public static string ToHexString(long value)
		{
			return value.ToString("x");
		}
	}
}

namespace Java.Security
{
	public class NoSuchAlgorithmException : Exception
	{
	}

	public class MessageDigest
	{
		readonly System.Security.Cryptography.HashAlgorithm algorithm;
		readonly System.IO.MemoryStream data = new System.IO.MemoryStream();

		MessageDigest(System.Security.Cryptography.HashAlgorithm algorithm)
		{
			this.algorithm = algorithm;
		}

		public static MessageDigest GetInstance(string name)
		{
			switch (name.ToUpperInvariant())
			{
			case "MD5":
				return new MessageDigest(System.Security.Cryptography.MD5.Create());
			case "SHA-1":
				return new MessageDigest(System.Security.Cryptography.SHA1.Create());
			}
			// This stub knows only MD5 and SHA-1 and throws NoSuchAlgorithmException for anything
			// else; Java also provides other digests, such as SHA-256.
			throw new NoSuchAlgorithmException();
		}

		public void Reset()
		{
			data.SetLength(0);
		}

		public byte[] Digest(byte[] input)
		{
			data.Write(input, 0, input.Length);
			byte[] hash = algorithm.ComputeHash(data.ToArray());
			Reset();
			return hash;
		}
	}
}

namespace Java.IO
{
	/// <summary>A path on the real file system.</summary>
	public class File : Java.Lang.Object
	{
		public File(string path)
		{
			AbsolutePath = System.IO.Path.GetFullPath(path);
		}

		public File(File parent, string child) : this(System.IO.Path.Combine(parent.AbsolutePath, child))
		{
		}

		public File(string parent, string child) : this(System.IO.Path.Combine(parent, child))
		{
		}

		public string AbsolutePath { get; }
		/// <summary>
		/// Always gives the absolute path, unlike Java, whose getPath returns the path as it was
		/// given, whether relative or not.
		/// </summary>
		public string Path { get { return AbsolutePath; } }
		public string Name { get { return System.IO.Path.GetFileName(AbsolutePath.TrimEnd('/')); } }
		public bool IsDirectory { get { return System.IO.Directory.Exists(AbsolutePath); } }
		public File ParentFile
		{
			get
			{
				string parent = System.IO.Path.GetDirectoryName(AbsolutePath.TrimEnd('/'));
				return parent == null ? null : new File(parent);
			}
		}

		public bool Exists()
		{
			return System.IO.File.Exists(AbsolutePath) || System.IO.Directory.Exists(AbsolutePath);
		}

		public bool Mkdirs()
		{
			if (Exists())
				return false;
			System.IO.Directory.CreateDirectory(AbsolutePath);
			return true;
		}

		public long Length()
		{
			return System.IO.File.Exists(AbsolutePath) ? new System.IO.FileInfo(AbsolutePath).Length : 0;
		}

		public File[] ListFiles()
		{
			if (!IsDirectory)
				return null;
			return System.IO.Directory.GetFileSystemEntries(AbsolutePath).OrderBy(p => p, StringComparer.Ordinal).Select(p => new File(p)).ToArray();
		}

		public override string ToString()
		{
			return AbsolutePath;
		}
	}
}
