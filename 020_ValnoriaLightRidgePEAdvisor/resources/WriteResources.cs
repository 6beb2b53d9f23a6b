// Writes the resources that the PEAdvisor assembly's forms and classes read at run time (no .resx, images
// or palettes came with them). Each <Namespace>.<Class>.resources (in this folder, embedded
// under its file name) holds exactly the keys that the class's code reads through its ResourceManager, each in
// its plainest form: image lists hold as many blank images as the code indexes (sized as the form names them),
// icons are one plain icon, images a small blank image. Layout streams (DockLayoutStream, BarPositionInfo) are
// left out: the code takes null for them. Mono cannot serialize an ImageListStreamer, so its "Data" is written
// in the image list stream layout that the ImageListStreamer deserializer reads ("MSFt", run-length pairs,
// header, bitmap), as 015's resources/WriteResources.cs does. The files in embedded/ are named by the manifest
// name their GetManifestResourceStream reader asks for (images, icons, symbol palettes). Custom.edp is the empty
// Custom palette that 009's SymbolsList reads from the startup folder. It also writes the plain card that
// BELLATORMessagBox's "saved" notification draws its text on (007, Fenvevel.Utils.BELLATORLogo.JPG): a light
// panel on the (255,0,255) transparency key. And it writes strings/Valnoria.LightRidge.en-US.resources, the string
// table that BELLATORHeaderText reads beside the program: every key (SID_ name or index) that the designer code of
// the parts puts in a Tag, with the text the same code gives that control (its Text, else a bar item's ID), the
// name that the options tree (Options.cs AddChildNode) gives beside a node's key, and the offline and online data
// sources' texts that the run controller spells out; every other key that the code names (a Tag given no text
// among them) takes the text a comment beside it gives, else its own words.
// Run from this folder after building stubs/Syncfusion.Tools:
//   mcs WriteResources.cs -r:System.Windows.Forms -r:System.Drawing -r:System.Runtime.Serialization.Formatters.Soap \
//     -r:../../stubs/Syncfusion.Tools/bin/Debug/Syncfusion.Tools.Windows.dll && MONO_PATH=../../stubs/Syncfusion.Tools/bin/Debug mono WriteResources.exe . ../..
using System; using System.IO; using System.Drawing; using System.Drawing.Imaging; using System.Windows.Forms; using System.Resources;
using System.Runtime.Serialization; using System.Runtime.Serialization.Formatters.Soap; using System.Collections.Generic; using System.Text.RegularExpressions;
[Serializable]
class StreamerData : ISerializable {
  byte[] data;
  public StreamerData(byte[] d) { data = d; }
  public void GetObjectData(SerializationInfo info, StreamingContext c) { info.SetType(typeof(ImageListStreamer)); info.AddValue("Data", data); }
}
class G {
  static string dir;
  class Item { public string Key; public int Kind, Count, W, H; }
  static Item S(string key, int count, int w, int h) { return new Item { Key = key, Kind = 0, Count = count, W = w, H = h }; }
  static Item I(string key) { return new Item { Key = key, Kind = 1 }; }
  static Item B(string key) { return new Item { Key = key, Kind = 2 }; }

  static Bitmap Blank(int w, int h) {
    var bmp = new Bitmap(w, h, PixelFormat.Format24bppRgb);
    using (var g = Graphics.FromImage(bmp)) g.Clear(Color.White);
    return bmp;
  }
  // n blank w x h images, four to a row, in the image list stream layout.
  static byte[] Streamer(int n, int w, int h) {
    int cols = 4, rows = Math.Max(1, (n + cols - 1) / cols);
    var bms = new MemoryStream(); Blank(cols * w, rows * h).Save(bms, ImageFormat.Bmp);
    var raw = new MemoryStream(); var bw = new BinaryWriter(raw);
    bw.Write((ushort)0x4c49); bw.Write((ushort)0x101); bw.Write((ushort)n); bw.Write((ushort)n); bw.Write((ushort)4);
    bw.Write((ushort)w); bw.Write((ushort)h); bw.Write(0xFFFFFFFFu); bw.Write((ushort)0x18);
    for (int i = 0; i < 4; i++) bw.Write((short)-1);
    bw.Write(bms.ToArray()); bw.Flush();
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
  // One plain (white) 16x16 32-bit icon in the .ico layout.
  static byte[] IcoBytes() {
    var ms = new MemoryStream(); var w = new BinaryWriter(ms);
    int xor = 16 * 16 * 4, and = 16 * 4;
    w.Write((ushort)0); w.Write((ushort)1); w.Write((ushort)1);
    w.Write((byte)16); w.Write((byte)16); w.Write((byte)0); w.Write((byte)0); w.Write((ushort)1); w.Write((ushort)32);
    w.Write(40 + xor + and); w.Write(22);
    w.Write(40); w.Write(16); w.Write(32); w.Write((ushort)1); w.Write((ushort)32); w.Write(0); w.Write(xor + and);
    w.Write(0); w.Write(0); w.Write(0); w.Write(0);
    for (int i = 0; i < 16 * 16; i++) w.Write(0xFFFFFFFFu);
    w.Write(new byte[and]); w.Flush();
    return ms.ToArray();
  }
  static void R(string type, params Item[] items) {
    using (var w = new ResourceWriter(Path.Combine(dir, type + ".resources"))) {
      foreach (var it in items) {
        if (it.Kind == 0) w.AddResourceData(it.Key, typeof(ImageListStreamer).AssemblyQualifiedName, Serialized(new StreamerData(Streamer(it.Count, it.W, it.H))));
        else if (it.Kind == 1) w.AddResource(it.Key, new Icon(new MemoryStream(IcoBytes())));
        else w.AddResource(it.Key, Blank(16, 16));
      }
      w.Generate();
    }
  }
  static void File(string name, byte[] data) { System.IO.File.WriteAllBytes(Path.Combine(dir, "embedded", name), data); }
  static byte[] Image(int w, int h, ImageFormat f) { var ms = new MemoryStream(); Blank(w, h).Save(ms, f); return ms.ToArray(); }
  // A symbol palette of the nodes given, as 009's SymbolsList reads it (SOAP).
  static byte[] Palette(params Syncfusion.Windows.Forms.Diagram.Node[] nodes) {
    var palette = new Syncfusion.Windows.Forms.Diagram.SymbolPalette();
    foreach (var n in nodes) palette.AppendChild(n);
    var ms = new MemoryStream();
    new SoapFormatter { AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple }.Serialize(ms, palette);
    return ms.ToArray();
  }
  // The built dashboard controls (020 bin/Debug: build Valnoria.sln first), which the dashboard palettes host.
  static System.Reflection.Assembly Built(string root, string name) {
    string bin = Path.Combine(root, "020_ValnoriaLightRidgePEAdvisor", "bin", "Debug");
    AppDomain.CurrentDomain.AssemblyResolve += (s, e) => {
      string f = Path.Combine(bin, new System.Reflection.AssemblyName(e.Name).Name + ".dll");
      return System.IO.File.Exists(f) ? System.Reflection.Assembly.LoadFrom(f) : null;
    };
    return System.Reflection.Assembly.LoadFrom(Path.Combine(bin, name));
  }
  // A plain symbol (a 60 by 40 box), named for its palette's list; of the symbol class given (009's), else a Symbol.
  static Syncfusion.Windows.Forms.Diagram.Node Symbol(string name, Type type = null) {
    var box = new Syncfusion.Windows.Forms.Diagram.Rectangle(0, 0, 60, 40);
    box.FillStyle.Color = Color.LightSteelBlue;
    var n = type == null ? new Syncfusion.Windows.Forms.Diagram.Symbol() : (Syncfusion.Windows.Forms.Diagram.Symbol)Activator.CreateInstance(type);
    n.Name = name; n.Size = new SizeF(60, 40);
    n.AppendChild(box);
    return n;
  }
  // A dashboard control's palette: its control hosted by a node named "ControlNode". The controls are made
  // under a display and read their not-bound caption from the string table beside WriteResources.exe.
  static Syncfusion.Windows.Forms.Diagram.Node Dashboard(System.Reflection.Assembly controls, string type, string name) {
    var c = (Control)Activator.CreateInstance(controls.GetType("Valnoria.LightRidge.DashBoardControlsLibrary." + type, true));
    var node = new Syncfusion.Windows.Forms.Diagram.ControlNode(c) { Name = "ControlNode", Size = c.Size };
    var palette = new Syncfusion.Windows.Forms.Diagram.SymbolPalette { Name = name, Size = c.Size };
    palette.AppendChild(node);
    return palette;
  }

  static IEnumerable<string> Sources(string root) {
    foreach (string part in Directory.GetDirectories(root, "0*"))
      foreach (string file in Directory.GetFiles(part, "*.*", SearchOption.AllDirectories))
        if (file.EndsWith(".cs", StringComparison.OrdinalIgnoreCase) && !file.Contains("/obj/") && !file.Contains("/bin/") && file.Contains("/src/"))
          yield return file;
  }

  static void Words(IDictionary<string, string> texts, string key, bool tag = false) {
    if (texts.ContainsKey(key)) return;
    bool sid = key.StartsWith("SID_", StringComparison.OrdinalIgnoreCase);
    if (!sid && !tag) { texts[key] = key; return; }
    var words = new List<string>();
    foreach (string w in key.Substring(sid ? 4 : 0).Split('_'))
      if (w.Length > 0) words.Add(char.ToUpper(w[0]) + w.Substring(1).ToLower());
    texts[key] = string.Join(" ", words);
  }

  static void HeaderStrings(string dir, string root) {
    var texts = new SortedDictionary<string, string>(StringComparer.Ordinal);
    var tag = new Regex(@"this\.(\w+)\.Tag = ""(\w+)"";");
    var text = new Regex(@"this\.(\w+)\.(Text|ID) = ""((?:[^""\\]|\\.)*)"";");
    var formTag = new Regex(@"this\.Tag = ""(SID_\w+)"";");
    var formText = new Regex(@"this\.Text = ""((?:[^""\\]|\\.)*)"";");
    var node = new Regex(@"AddChildNode\(\s*\w+\s*,\s*""((?:[^""\\]|\\.)*)""\s*,\s*""(\w+)""");
    var untexted = new List<string>();
    foreach (string file in Sources(root)) {
      string s = System.IO.File.ReadAllText(file);
      var named = new Dictionary<string, string>();
      foreach (Match m in text.Matches(s))
        if (m.Groups[2].Value == "Text" || !named.ContainsKey(m.Groups[1].Value)) named[m.Groups[1].Value] = Regex.Unescape(m.Groups[3].Value);
      foreach (Match m in tag.Matches(s)) {
        string t;
        if (named.TryGetValue(m.Groups[1].Value, out t) && !texts.ContainsKey(m.Groups[2].Value)) texts[m.Groups[2].Value] = t;
        else if (t == null) untexted.Add(m.Groups[2].Value);
      }
      if (Path.GetFileName(file) == "Options.cs")
        foreach (Match m in node.Matches(s))
          if (!texts.ContainsKey(m.Groups[2].Value)) texts[m.Groups[2].Value] = Regex.Unescape(m.Groups[1].Value);
      Match ft = formTag.Match(s), fx = formText.Match(s);
      if (ft.Success && fx.Success && !texts.ContainsKey(ft.Groups[1].Value)) texts[ft.Groups[1].Value] = Regex.Unescape(fx.Groups[1].Value);
    }
    // The texts the code spells out where it compares a run set's data source with these keys' texts
    // (RunController.InternalRun.cs, BELLATORApp.RunAndRollBack.cs): "Offline" reads the offline store, "PE-Advisor Online Plant Data"
    // the offline store that an online run saves to, with the run's lag; the online source reads the adapters.
    texts["SID_OFFLINE"] = "Offline";
    texts["SID_OFFLINE_FEEDBACK_ONLINE"] = "PE-Advisor Online Plant Data";
    texts["SID_ONLINE"] = "Online";
    // The column headers the plant item screens spell out where they compare a column's header with these keys'
    // texts (SiteComponentEntry.CellCloseDropDown.cs, DynamicSiteComponentEntry.cs): a Simple/Grouped pick rebuilds the values,
    // a UI UOM pick converts them. They take any header that starts with SID_MODE's text ("Mode") for the Mode
    // column, so the unit column (SID_MODELUOM) is headed "UOM": a unit picked there does not rebuild the values.
    texts["SID_SIMPLEGROUP"] = "Simple/Grouped";
    texts["SID_UIUOM"] = "UI UOM";
    texts["SID_MODELUOM"] = "UOM";
    // The window ids (LRRUIManager.CreateForm stores a window's id in its Tag, and its title is that key's text)
    // take the title the window's own designer code gives it.
    string manager = System.IO.File.ReadAllText(Path.Combine(root, "020_ValnoriaLightRidgePEAdvisor", "src", "LRRUIManager.cs"));
    var ids = new Dictionary<string, string>();
    foreach (Match m in new Regex(@"const int (\w+)\s*=\s*(\d+);").Matches(manager)) ids[m.Groups[1].Value] = m.Groups[2].Value;
    var windows = new Dictionary<string, string>();
    foreach (Match m in new Regex(@"case\s+(\w+)\s*:\s*frm\s*=\s*new\s+([\w.]+)\(\s*(?:""""\s*)?\)").Matches(manager)) {
      string id = ids.ContainsKey(m.Groups[1].Value) ? ids[m.Groups[1].Value] : m.Groups[1].Value;
      string type = m.Groups[2].Value.Substring(m.Groups[2].Value.LastIndexOf('.') + 1);
      if (!windows.ContainsKey(type)) windows[type] = id;
    }
    var declared = new Regex(@"\bclass\s+(\w+)");
    foreach (string file in Sources(root)) {
      string s = System.IO.File.ReadAllText(file);
      Match c = declared.Match(s), fx = formText.Match(s);
      if (c.Success && fx.Success && windows.ContainsKey(c.Groups[1].Value) && !texts.ContainsKey(windows[c.Groups[1].Value]))
        texts[windows[c.Groups[1].Value]] = Regex.Unescape(fx.Groups[1].Value);
    }
    // Keys that the code names and gives no text for (SID_ literals, the business objects' column display names in
    // SymDataField) take their plainest text: the one a comment beside the key spells out, else the key's own words
    // (SID_PLANT_ITEM: "Plant Item"), else the display name itself.
    var given = new Regex(@"""([Ss][Ii][Dd]_\w+)""[^""\n]*(?:,\s*""[^""\n]*""[^""\n]*)*//\s*""([^""\n]+)""");
    var sid = new Regex(@"""([Ss][Ii][Dd]_\w+)""");
    var field = new Regex(@"SymDataField\(\s*""[^""]*""\s*,\s*""[^""]*""\s*,\s*""([^""]+)""");
    foreach (string file in Sources(root))
      foreach (Match m in given.Matches(System.IO.File.ReadAllText(file)))
        if (!texts.ContainsKey(m.Groups[1].Value)) texts[m.Groups[1].Value] = Regex.Unescape(m.Groups[2].Value);
    foreach (string file in Sources(root)) {
      string s = System.IO.File.ReadAllText(file);
      foreach (Match m in sid.Matches(s)) Words(texts, m.Groups[1].Value);
      foreach (Match m in field.Matches(s)) Words(texts, m.Groups[1].Value);
    }
    foreach (string key in untexted) Words(texts, key, true);
    using (var w = new ResourceWriter(Path.Combine(dir, "Valnoria.LightRidge.en-US.resources"))) {
      var written = new HashSet<string>(StringComparer.OrdinalIgnoreCase); // a resources file holds a name once, in any case
      foreach (var e in texts) if (written.Add(e.Key)) w.AddResource(e.Key, e.Value);
      w.Generate();
    }
  }

  static void Main(string[] a) {
    dir = a[0];
    Directory.CreateDirectory(Path.Combine(dir, "strings"));
    HeaderStrings(Path.Combine(dir, "strings"), a[1]);
    Directory.CreateDirectory(Path.Combine(dir, "embedded"));
    // 008 type editors
    R("Valnoria.LightRidge.BusinessObjects.TypeEditors.ConversionFormulaWindow", I("$this.Icon"));
    R("Valnoria.LightRidge.BusinessObjects.TypeEditors.CustomFormulaWindow", I("$this.Icon"));
    R("Valnoria.LightRidge.BusinessObjects.TypeEditors.FormulaWindow", I("$this.Icon"));
    R("Valnoria.LightRidge.BusinessObjects.TypeEditors.InbuildFormulas", B("pictureBox1.Image"), I("$this.Icon"));
    R("Valnoria.LightRidge.BusinessObjects.TypeEditors.ListofFormulas", I("$this.Icon"));
    R("Valnoria.LightRidge.BusinessObjects.TypeEditors.PESteamFunctionWindow", I("$this.Icon"));
    R("Valnoria.LightRidge.BusinessObjects.TypeEditors.ScriptEditor", I("$this.Icon"));
    // 009 symbol palette: btnAddSymbol and btnRemoveSymbol use images 4 and 5
    R("Valnoria.Lightridge.LRRUI.Controls.SymbolsList", S("imgListAdRem.ImageStream", 6, 18, 18));
    // 020 forms; image list counts: the images the designer names (SetKeyName), else the highest index the code uses plus one
    R("Valnoria.LightRidge.PEAdvisor.AddIndicesItems", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.AddMasterProperties", S("imageList1.ImageStream", 2, 16, 16), I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.AggregateOfAggregates", S("imageList1.ImageStream", 3, 16, 16), I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.BELLATORToolbar", S("imageList1.ImageStream", 8, 16, 16));
    R("Valnoria.LightRidge.PEAdvisor.ChangeUOMSetDefinitionForm", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.CommonViews.ResultWindow", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.CommonViews.SavedViewForm", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.CommonViews.SetRecordedTrendedForm", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.CommonViews.UnifiedViewResultForm", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.ComplexEquipment", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.CompositeFileDialog", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.CompositeView", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.ConditionalFormattingDialog", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.DBInfoForm", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.DQLegend", S("imageList1.ImageStream", 0, 16, 16));
    R("Valnoria.LightRidge.PEAdvisor.DashBoard.AttributeDetailsDialog", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.DashBoard.BindTree", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.DashBoard.ControlPropertyForm", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.DashBoard.DashBoardForm", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.DashBoard.DashBoardViewer", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.DashBoard.ModelTree", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.DashBoard.OpenDashBoardForm", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.DashBoard.WizardMainFrame", S("imageList1.ImageStream", 2, 16, 16), I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.DataHistorianPointOverrides", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.DataHistorianPoints", I("$this.Icon"));
    // AnalyzeDataQuality.GetDQRangeImageIndex gives 0, 1, 3 or 5
    R("Valnoria.LightRidge.PEAdvisor.DataQuality", S("imageList1.ImageStream", 6, 16, 16), I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.EditMarkersDialog", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.EffectivePricesMapping", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.EventLogger", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.ExcelMapping", S("imageList1.ImageStream", 5, 16, 16), I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.ExcelView", S("CanvasToolbarImages.ImageStream", 18, 16, 16));
    R("Valnoria.LightRidge.PEAdvisor.ExportRecordValues", S("imageList1.ImageStream", 5, 16, 16), I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.FileDialog", S("smallImageList.ImageStream", 12, 16, 16), I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.Form1", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.GraphicsMap", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.GroupProperties.GroupedPlantDataArrayView", S("imageList3.ImageStream", 9, 16, 16), S("imageList1.ImageStream", 13, 16, 16), S("imageList2.ImageStream", 14, 16, 16), I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.GroupProperties.GroupedPlantPropertiesResultForm", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.GroupProperties.GroupedPlantPropertiesView", S("imageList3.ImageStream", 9, 16, 16), S("imageList2.ImageStream", 8, 16, 16), S("imageList1.ImageStream", 13, 16, 16), I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.GroupProperties.ResultComponentsWindowGroupProp", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.HistTagUserPermissions", S("imageList1.ImageStream", 4, 16, 16), S("smallImageList.ImageStream", 32, 16, 16), I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.HistdataValidation", I("$this.Icon"));
    // reads only childFrameBarManager1.BarPositionInfo, which is left out (null)
    R("Valnoria.LightRidge.PEAdvisor.HistTrends");
    R("Valnoria.LightRidge.PEAdvisor.IOScreen.ResultComponentsWindow", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.IOScreen.ResultForm", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.IOScreen.ResultPropertiesWindow", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.IndicesConfiguration", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.ManualEntryForHistPoints", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.MasterPlantItems", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.MessageSubscriptionDialog", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.ModesDialog", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.MultiTrend", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.MultiTrendForm", I("$this.Icon"));
    // the options tree's child nodes use images 9 to 23
    R("Valnoria.LightRidge.PEAdvisor.Options", S("imageList2.ImageStream", 24, 16, 16), I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.OverrideFormulaWindow", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.OverrideHistMapping", S("imageList2.ImageStream", 5, 16, 16), I("$this.Icon"));
    // imageList3 (MainFrame.ImageList3): the designer names 69 images, ScreenListView's Excel view items use image 72
    R("Valnoria.LightRidge.PEAdvisor.PEMainWindow", S("smallImageList.ImageStream", 111, 16, 16), S("imageList3.ImageStream", 73, 16, 16), S("imageList1.ImageStream", 14, 16, 16), S("imageList2.ImageStream", 11, 16, 16), I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.PlantItemConnectors", S("imageList1.ImageStream", 5, 16, 16), I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.PlantItemSingleView", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.ProjectOptionsForm", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.PropHistorianSiteCompMapping", S("imageList1.ImageStream", 5, 16, 16), I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.PropertiesMap", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.PropertyDetailsDialog", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.ReconnectProgress", B("pictureProgress.Image"), I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.RecordedProperties", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.Reports.BELLATORReportViewer", S("imageList1.ImageStream", 4, 16, 16));
    R("Valnoria.LightRidge.PEAdvisor.RollUpValues", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.RunControl", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.RunControlPanelDialog", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.RunStatusDialog", S("smallImageList.ImageStream", 83, 16, 16), I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.SaveQueryForm", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.SavedViews.ClearCaseForm", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.SavedViews.DynamicSavedCaseForm", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.SavedViews.DynamicSiteComponentEntry", S("imageList1.ImageStream", 8, 16, 16), I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.SavedViews.OpenCaseForm", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.SavedViews.SaveSetForm", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.ScreenManagement.ScreenListView", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.SharingPermissions.AddUserForm", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.SiteCompPropHistorianMapping", S("imageList1.ImageStream", 5, 16, 16), I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.SiteComponentEntry", S("imageList1.ImageStream", 8, 16, 16), I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.SiteComponentGroupProperty", I("$this.Icon"));
    // read by Trend and TrendGrouped
    R("Valnoria.LightRidge.PEAdvisor.Trend", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.TrendedPropertiesDialog", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.TuningToolSettingsDialog", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.UserControls.UserControlConstantHistMapping", S("imageList1.ImageStream", 4, 16, 16));
    R("Valnoria.LightRidge.PEAdvisor.UserDataHistorianPoints", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.ViewHistoryManualHistPoints", I("$this.Icon"));
    R("Valnoria.LightRidge.PEAdvisor.WeighedAverageMapping", I("$this.Icon"));

    // Read with GetManifestResourceStream: AnalyzeDataQuality's data quality images, PEMainWindow's
    // context menu images, 006 ToolBar's default button icons and 009's symbol palettes.
    foreach (var n in new[]{"NONE","BAD","HIGH","GOOD"}) File("Valnoria.LightRidge.PEAdvisor." + n + ".jpg", Image(16, 16, ImageFormat.Jpeg));
    foreach (var n in new[]{"Restore","minimize","maximize","close"}) File("Valnoria.BelreRen.PEAdvisor." + n + ".gif", Image(16, 16, ImageFormat.Gif));
    foreach (var n in new[]{"PricePanel","PriceDetail","OrderEntry","MessagePanel","DealBlotter","OffAll"}) File("Valnoria.CCLibrary.Controls.ToolBar." + n + ".ico", IcoBytes());
    // Each palette holds a plain symbol (the plant equipment one of 009's EquipmentProperties, which the
    // node menu binds); DashBoard.edp one palette per dashboard control of 005.
    var dc = Built(a[1], "Valnoria.LightRidge.DashBoardControlsLibrary.dll");
    var pe = Built(a[1], "Valnoria.LightRidge.PEAdvisor.exe");
    File("Valnoria.Lightridge.LRRUI.Controls.Symbols.Equipment.edp", Palette(Symbol("Equipment", pe.GetType("Valnoria.Lightridge.LRRUI.Controls.EquipmentProperties", true))));
    File("Valnoria.Lightridge.LRRUI.Controls.Symbols.Systems.edp", Palette(Symbol("Header")));
    File("Valnoria.Lightridge.LRRUI.Controls.Symbols.SourceSink.edp", Palette(Symbol("Source")));
    File("Valnoria.Lightridge.LRRUI.Controls.Symbols.Lines1.edp", Palette(Symbol("Line")));
    File("Valnoria.Lightridge.LRRUI.Controls.Symbols.ComplexEqp.edp", Palette(Symbol("Complex Equipment")));
    File("Valnoria.Lightridge.LRRUI.Controls.Symbols.Aggregates.edp", Palette(Symbol("Aggregate")));
    File("Valnoria.Lightridge.LRRUI.Controls.Symbols.Grid.edp", Palette(Symbol("Grid")));
    File("Valnoria.Lightridge.LRRUI.Controls.DashBoardControls.DashBoard.edp", Palette(Dashboard(dc, "DialControl", "Dial"), Dashboard(dc, "GaugeControl", "Gauge"),
      Dashboard(dc, "MeterControl", "Meter"), Dashboard(dc, "SmallMeterControl", "Small Meter"), Dashboard(dc, "ThermometerControl", "Thermometer"), Dashboard(dc, "LineChartControl", "Line Chart")));

    // Read from the startup folder (copied to the output, not embedded): the Custom palette that
    // SymbolsList loads from Custom.edp (and writes back when it closes).
    System.IO.File.WriteAllBytes(Path.Combine(dir, "Custom.edp"), Serialized(new Syncfusion.Windows.Forms.Diagram.SymbolPalette()));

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
