// Writes the .resources that 020's option forms read through their ResourceManagers (the first
// commit holds no .resx for them), named by the full type name that ResourceManager(typeof(X))
// looks for: image lists of blank 16x16 images, as many as the forms use, and a blank form icon.
// Mono cannot serialize an ImageListStreamer, so its "Data" is written in the image list stream
// layout that the ImageListStreamer deserializer reads ("MSFt", run-length pairs, header, bitmap),
// as 015's resources/WriteResources.cs does.
// Also writes the plain card that BELLATORMessagBox's "saved" notification draws its text on
// (007, Fenvevel.Utils.BELLATORLogo.JPG): a light panel on the (255,0,255) transparency key.
// Run from this folder: mcs WriteResources.cs -r:System.Windows.Forms -r:System.Drawing && mono WriteResources.exe .
using System; using System.IO; using System.Drawing; using System.Drawing.Imaging; using System.Windows.Forms; using System.Resources; using System.Runtime.Serialization;
[Serializable]
class StreamerData : ISerializable {
  byte[] data;
  public StreamerData(byte[] d) { data = d; }
  public void GetObjectData(SerializationInfo info, StreamingContext c) { info.SetType(typeof(ImageListStreamer)); info.AddValue("Data", data); }
}
class G {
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
  // A 16x16, 32-bit .ico: header, one directory entry, BITMAPINFOHEADER (height doubled for the
  // mask), white pixels, an all-clear AND mask.
  static Icon BlankIcon() {
    var ms = new MemoryStream(); var w = new BinaryWriter(ms);
    int pixels = 16 * 16 * 4, mask = 16 * 4, size = 40 + pixels + mask;
    w.Write((ushort)0); w.Write((ushort)1); w.Write((ushort)1);
    w.Write((byte)16); w.Write((byte)16); w.Write((byte)0); w.Write((byte)0); w.Write((ushort)1); w.Write((ushort)32); w.Write(size); w.Write(22);
    w.Write(40); w.Write(16); w.Write(32); w.Write((ushort)1); w.Write((ushort)32); w.Write(0); w.Write(pixels + mask); w.Write(0); w.Write(0); w.Write(0); w.Write(0);
    for (int i = 0; i < 16 * 16; i++) w.Write(0xFFFFFFFFu);
    w.Write(new byte[mask]); w.Flush();
    ms.Position = 0;
    return new Icon(ms);
  }
  static void Main(string[] a) {
    string dir = a[0];
    string image = typeof(ImageListStreamer).AssemblyQualifiedName;
    string ns = "Valnoria.LightRidge.PEAdvisor.";
    using (var w = new ResourceWriter(Path.Combine(dir, ns + "Options.resources"))) {
      w.AddResourceData("imageList2.ImageStream", image, Serialized(new StreamerData(Blank(24))));
      w.AddResource("$this.Icon", BlankIcon());
      w.Generate();
    }
    foreach (var n in new[]{"ProjectOptionsForm", "DBInfoForm"})
      using (var w = new ResourceWriter(Path.Combine(dir, ns + n + ".resources"))) { w.AddResource("$this.Icon", BlankIcon()); w.Generate(); }
    using (var w = new ResourceWriter(Path.Combine(dir, ns + "UserControls.UserControlConstantHistMapping.resources"))) {
      w.AddResourceData("imageList1.ImageStream", image, Serialized(new StreamerData(Blank(4))));
      w.Generate();
    }
    var card = new Bitmap(150, 116, PixelFormat.Format24bppRgb);
    using (var g = Graphics.FromImage(card)) {
      g.Clear(Color.FromArgb(255, 0, 255));
      g.FillRectangle(new SolidBrush(Color.FromArgb(232, 238, 244)), 0, 0, 149, 115);
      g.DrawRectangle(new Pen(Color.FromArgb(90, 110, 140)), 0, 0, 149, 115);
      g.FillRectangle(new SolidBrush(Color.FromArgb(90, 110, 140)), 1, 1, 148, 32);
    }
    card.Save(Path.Combine(dir, "../../007_Valnoria/src/Fenvevel/Utils/BELLATORLogo.JPG"), ImageFormat.Jpeg);
  }
}
