// Stand-in for Unity's WWW: reads a local file at once (a "file://" prefix is dropped); there is no
// network. A coroutine that yields it resumes on the next frame with the data ready.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class WWW
	{
		private MovieTexture _movie;

		public WWW(string url)
		{
			this.url = url;
			string path = url;
			if (path.StartsWith("file://", StringComparison.Ordinal))
			{
				path = path.Substring("file://".Length);
				// "file:///C:/x" names the Windows path "C:/x".
				if (path.Length > 2 && path[0] == '/' && path[2] == ':')
					path = path.Substring(1);
			}
			try
			{
				bytes = File.ReadAllBytes(path);
			}
			catch (Exception e)
			{
				bytes = new byte[0];
				error = e.Message;
			}
			text = Encoding.UTF8.GetString(bytes);
		}

		public string url { get; private set; }
		public byte[] bytes { get; private set; }
		/// <summary>The file's contents, "" if it could not be read.</summary>
		public string text { get; private set; }
		/// <summary>Null, or why the file could not be read.</summary>
		public string error { get; private set; }
		public bool isDone { get { return true; } }

		/// <summary>A film named after the url, the same one each time.</summary>
		public MovieTexture movie
		{
			get
			{
				if (_movie == null)
				{
					_movie = new MovieTexture();
					_movie.name = Path.GetFileNameWithoutExtension(url);
				}
				return _movie;
			}
		}
	}
}
