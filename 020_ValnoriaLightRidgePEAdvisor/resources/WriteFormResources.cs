// Writes the .resources that the PEAdvisor assembly's forms read through their ResourceManagers
// (the first commit holds no .resx for them), one per form, named after the class the
// ResourceManager is made for: each resources.GetObject("name") the form's code casts gets a
// value of that type: an image list as many blank 16x16 images as the form's code indexes, an
// icon a blank 16x16 icon, an image a blank 16x16 bitmap, a stream an empty one. As in 015's
// resources/WriteResources.cs, an ImageListStreamer's "Data" is written in the image list stream
// layout ("MSFt", run-length pairs, header, bitmap), which Mono cannot serialize itself. A form
// whose resources already stand in this folder (written by WriteResources.cs) is left to them.
// It also writes the program's string table, Valnoria.LightRidge.en-US.resources, which
// BELLATORHeaderText reads from the startup folder: every key (SID_ name or index) that the forms' designer code
// puts in a Tag, with the text the same code gives that control (its Text, else a bar item's ID).
// Keys the code gives no text stay out; BELLATORHeaderText returns "" for them.
// Run from this folder: mcs WriteFormResources.cs -r:System.Windows.Forms -r:System.Drawing && mono WriteFormResources.exe . ../..
using System; using System.IO; using System.Drawing; using System.Drawing.Imaging; using System.Windows.Forms; using System.Resources; using System.Runtime.Serialization; using System.Collections.Generic; using System.Text.RegularExpressions;
[Serializable]
class StreamerData : ISerializable {
  byte[] data;
  public StreamerData(byte[] d) { data = d; }
  public void GetObjectData(SerializationInfo info, StreamingContext c) { info.SetType(typeof(ImageListStreamer)); info.AddValue("Data", data); }
}
class G {
  // The parts compiled into the PEAdvisor assembly (see its csproj).
  static readonly string[] Parts = { "002", "003", "004", "006", "007", "008", "009", "010", "013", "016", "017", "018", "019", "020", "021", "022", "023", "024" };

  static byte[] Blank(int n) {
    int cols = 4, rows = (n + cols - 1) / cols;
    var bmp = new Bitmap(cols * 16, rows * 16, PixelFormat.Format24bppRgb);
    using (var g = Graphics.FromImage(bmp)) g.Clear(Color.White);
    var bms = new MemoryStream(); bmp.Save(bms, ImageFormat.Bmp);
    var raw = new MemoryStream(); var w = new BinaryWriter(raw);
    w.Write((ushort)0x4c49); w.Write((ushort)0x101); w.Write((ushort)n); w.Write((ushort)n); w.Write((ushort)4);
    w.Write((ushort)16); w.Write((ushort)16); w.Write(0xFFFFFFFFu); w.Write((ushort)0x18);
    for (int i = 0; i < 4; i++) w.Write((short)-1);
    w.Write(bms.ToArray()); w.Flush();
    byte[] r = raw.ToArray();
    var o = new MemoryStream(); o.Write(new byte[]{77,83,70,116}, 0, 4);
    for (int i = 0; i < r.Length; ) {
      int run = 1;
      while (i + run < r.Length && run < 255 && r[i + run] == r[i]) run++;
      o.WriteByte((byte)run); o.WriteByte(r[i]); i += run;
    }
    return o.ToArray();
  }
  static byte[] Serialized(object o) {
    var ms = new MemoryStream();
    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(ms, o);
    return ms.ToArray();
  }
  // A 16x16 32-bit icon file: the ICONDIR header, one entry, and the white bitmap with its mask.
  static byte[] BlankIcon() {
    var ms = new MemoryStream(); var w = new BinaryWriter(ms);
    int size = 40 + 16 * 16 * 4 + 16 * 4;
    w.Write((ushort)0); w.Write((ushort)1); w.Write((ushort)1);
    w.Write((byte)16); w.Write((byte)16); w.Write((byte)0); w.Write((byte)0); w.Write((ushort)1); w.Write((ushort)32); w.Write(size); w.Write(22);
    w.Write(40); w.Write(16); w.Write(32); w.Write((ushort)1); w.Write((ushort)32); w.Write(0); w.Write(16 * 16 * 4); w.Write(0); w.Write(0); w.Write(0); w.Write(0);
    for (int i = 0; i < 16 * 16; i++) w.Write(0xFFFFFFFFu);
    for (int i = 0; i < 16 * 4; i++) w.Write((byte)0);
    w.Flush(); return ms.ToArray();
  }

  static IEnumerable<string> Sources(string root) {
    foreach (string part in Directory.GetDirectories(root, "0*"))
      foreach (string file in Directory.GetFiles(part, "*.*", SearchOption.AllDirectories))
        if (file.EndsWith(".cs", StringComparison.OrdinalIgnoreCase) && !file.Contains("/obj/") && !file.Contains("/bin/") && file.Contains("/src/"))
          yield return file;
  }

  static void FormResources(string dir, string root, string own) {
    var manager = new Regex(@"ResourceManager\s*\(\s*typeof\s*\(\s*([\w.]+)\s*\)\s*\)");
    var getObject = new Regex(@"\(\s*\(\s*([\w.]+)\s*\)\s*\(\s*resources\s*\.\s*GetObject\s*\(\s*""([^""]+)""\s*\)\s*\)\s*\)");
    var index = new Regex(@"(?:SetKeyName\s*\(\s*|ImageIndex\s*=\s*)(\d+)");
    var ns = new Regex(@"^\s*namespace\s+([\w.]+)", RegexOptions.Multiline);
    string icon = typeof(Icon).AssemblyQualifiedName, streamer = typeof(ImageListStreamer).AssemblyQualifiedName;
    foreach (string file in Sources(root)) {
      string part = Path.GetFullPath(file).Substring(Path.GetFullPath(root).TrimEnd('/').Length + 1, 3);
      if (Array.IndexOf(Parts, part) < 0) continue;
      string s = File.ReadAllText(file);
      MatchCollection managers = manager.Matches(s);
      for (int k = 0; k < managers.Count; k++) {
        string cls = managers[k].Groups[1].Value;
        if (!cls.Contains(".")) {
          Match n = ns.Match(s);
          if (n.Success) cls = n.Groups[1].Value + "." + cls;
        }
        if (File.Exists(Path.Combine(own, cls + ".resources"))) continue;
        int from = managers[k].Index, to = k + 1 < managers.Count ? managers[k + 1].Index : s.Length;
        string code = s.Substring(from, to - from);
        int images = 1;
        foreach (Match m in index.Matches(code)) images = Math.Max(images, int.Parse(m.Groups[1].Value) + 1);
        var done = new HashSet<string>();
        using (var w = new ResourceWriter(Path.Combine(dir, cls + ".resources"))) {
          foreach (Match m in getObject.Matches(code)) {
            string type = m.Groups[1].Value, key = m.Groups[2].Value;
            if (!done.Add(key)) continue;
            if (type.EndsWith("ImageListStreamer")) w.AddResourceData(key, streamer, Serialized(new StreamerData(Blank(images))));
            else if (type.EndsWith("Icon")) w.AddResourceData(key, icon, Serialized(new Icon(new MemoryStream(BlankIcon()))));
            else if (type.EndsWith("Image") || type.EndsWith("Bitmap")) w.AddResource(key, new Bitmap(16, 16));
            else if (type.EndsWith("MemoryStream")) w.AddResourceData(key, typeof(MemoryStream).AssemblyQualifiedName, Serialized(new MemoryStream()));
            else throw new Exception(file + ": no blank value for " + type);
          }
          w.Generate();
        }
      }
    }
  }

  static void HeaderStrings(string dir, string root) {
    var texts = new SortedDictionary<string, string>(StringComparer.Ordinal);
    var tag = new Regex(@"this\.(\w+)\.Tag = ""(\w+)"";");
    var text = new Regex(@"this\.(\w+)\.(Text|ID) = ""((?:[^""\\]|\\.)*)"";");
    var formTag = new Regex(@"this\.Tag = ""(SID_\w+)"";");
    var formText = new Regex(@"this\.Text = ""((?:[^""\\]|\\.)*)"";");
    foreach (string file in Sources(root)) {
      string s = File.ReadAllText(file);
      var named = new Dictionary<string, string>();
      foreach (Match m in text.Matches(s))
        if (m.Groups[2].Value == "Text" || !named.ContainsKey(m.Groups[1].Value)) named[m.Groups[1].Value] = Regex.Unescape(m.Groups[3].Value);
      foreach (Match m in tag.Matches(s)) {
        string t;
        if (named.TryGetValue(m.Groups[1].Value, out t) && !texts.ContainsKey(m.Groups[2].Value)) texts[m.Groups[2].Value] = t;
      }
      Match ft = formTag.Match(s), fx = formText.Match(s);
      if (ft.Success && fx.Success && !texts.ContainsKey(ft.Groups[1].Value)) texts[ft.Groups[1].Value] = Regex.Unescape(fx.Groups[1].Value);
    }
    using (var w = new ResourceWriter(Path.Combine(dir, "Valnoria.LightRidge.en-US.resources"))) {
      foreach (var e in texts) w.AddResource(e.Key, e.Value);
      w.Generate();
    }
  }

  static void Main(string[] a) {
    string dir = a[0], root = a[1];
    Directory.CreateDirectory(Path.Combine(dir, "forms"));
    Directory.CreateDirectory(Path.Combine(dir, "strings"));
    FormResources(Path.Combine(dir, "forms"), root, dir);
    HeaderStrings(Path.Combine(dir, "strings"), root);
  }
}
