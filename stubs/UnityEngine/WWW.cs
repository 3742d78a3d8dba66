// Stand-in for Unity's WWW: reads a local file at once (a "file://" prefix is dropped); there is no
// network. A coroutine that yields it resumes on the next frame with the data ready.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class WWW
	{
		private readonly string _url;
		private MovieTexture _movie;

		public WWW(string url)
		{
			_url = url;
			string path = url;
			if (path.StartsWith("file://", StringComparison.Ordinal))
			{
				path = path.Substring("file://".Length);
				// "file:///C:/x" names the Windows path "C:/x".
				if (path.Length > 2 && path[0] == '/' && path[2] == ':')
					path = path.Substring(1);
			}
			byte[] bytes;
			try
			{
				bytes = File.ReadAllBytes(path);
			}
			catch (Exception)
			{
				bytes = new byte[0];
			}
			text = Encoding.UTF8.GetString(bytes);
		}

		/// <summary>The file's contents, "" if it could not be read.</summary>
		public string text { get; private set; }

		/// <summary>A film named after the url, the same one each time.</summary>
		public MovieTexture movie
		{
			get
			{
				if (_movie == null)
				{
					_movie = new MovieTexture();
					_movie.name = Path.GetFileNameWithoutExtension(_url);
				}
				return _movie;
			}
		}
	}
}
