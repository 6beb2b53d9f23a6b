// Writes the .resources that 015's forms read through their ResourceManagers (no .resx came
// with them): the image lists hold as many blank 16x16 images as the forms name.
// Mono cannot serialize an ImageListStreamer, so its "Data" is written in the image list stream
// layout that the ImageListStreamer deserializer reads ("MSFt", run-length pairs, header, bitmap).
// Run from this folder: mcs WriteResources.cs -r:System.Windows.Forms -r:System.Drawing && mono WriteResources.exe .
using System; using System.IO; using System.Drawing; using System.Drawing.Imaging; using System.Windows.Forms; using System.Resources; using System.Runtime.Serialization;
[Serializable]
class StreamerData : ISerializable {
  byte[] data;
  public StreamerData(byte[] d) { data = d; }
  public void GetObjectData(SerializationInfo info, StreamingContext c) { info.SetType(typeof(ImageListStreamer)); info.AddValue("Data", data); }
}
class WriteResources {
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
  static byte[] Serialized(byte[] data) {
    var ms = new MemoryStream();
    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(ms, new StreamerData(data));
    return ms.ToArray();
  }
  static void Main(string[] args) {
    string dir = args[0];
    using (var w = new ResourceWriter(dir + "/MainWindow.resources")) {
      w.AddResourceData("imageListAdmin.ImageStream", typeof(ImageListStreamer).AssemblyQualifiedName, Serialized(Blank(33)));
      w.AddResourceData("imageList1.ImageStream", typeof(ImageListStreamer).AssemblyQualifiedName, Serialized(Blank(3)));
      w.Generate();
    }
    foreach (var n in new[]{"ChangePermissionsDialog","RolesPropertiesDialog","UpdateUC","UserRoleMappingsUC","UsersUC","WebUsersUC","frmDatabase"})
      using (var w = new ResourceWriter(dir + "/" + n + ".resources")) { w.Generate(); }
  }
}
