// Stand-in for Unity's WWW: reads "file://" URLs at once; nothing goes over the network.
using System.IO;
using System.Text;

namespace UnityEngine {
	public sealed class WWW {
		readonly string path;

		public WWW(string url) {
			this.url = url;
			path = url.StartsWith("file://") ? url.Substring(7) : url;
			if (url.StartsWith("file://") && File.Exists(path)) {
				bytes = File.ReadAllBytes(path);
			} else {
				error = "Couldn't open file " + path;
			}
		}

		public string url { get; private set; }
		public bool isDone {
			get { return true; }
		}
		public string error { get; private set; }
		public byte[] bytes { get; private set; }

		public string text {
			get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); }
		}

		// Images are not decoded: a blank texture named after the file (size unknown, so 1x1).
		public Texture2D texture {
			get {
				Texture2D t = new Texture2D(1, 1);
				t.name = Path.GetFileNameWithoutExtension(path);
				return t;
			}
		}
	}
}
