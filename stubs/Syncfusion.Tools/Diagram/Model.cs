// Stand-in for Syncfusion's diagram package (Syncfusion.Windows.Forms.Diagram): the model (the nodes of a
// diagram and its background), the view settings, the document that is saved, the undo history and
// palettes of symbols.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Syncfusion.Windows.Forms.Diagram
{
    [Serializable]
    public class Polyline : PathNode
    {
        public Polyline()
        {
        }

        protected Polyline(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    [Serializable]
    public class OrthogonalLine : Polyline
    {
        public OrthogonalLine()
        {
        }

        protected OrthogonalLine(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    [Serializable]
    public class Layer
    {
        public Layer(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>Undo and redo of the model's node list: each change stores the list as it was before.</summary>
    public class HistoryManager
    {
        private readonly Model model;
        private readonly Stack<List<object>> undo = new Stack<List<object>>();
        private readonly Stack<List<object>> redo = new Stack<List<object>>();
        private bool restoring;

        internal HistoryManager(Model model)
        {
            this.model = model;
        }

        public bool CanUndo
        {
            get { return undo.Count > 0; }
        }

        public bool CanRedo
        {
            get { return redo.Count > 0; }
        }

        /// <summary>
        /// This stub's history holds only copies of the model's node list, taken when nodes are
        /// added, removed or cleared. So Undo and Redo bring back which nodes the model holds, not
        /// how they were. Moves, resizes and style changes reach RaisePropertyChanged or
        /// RaisePinPointChanged and set Modified, but nothing is recorded for them, so Undo cannot
        /// reverse them. Syncfusion's HistoryManager also records such changes to nodes.
        /// </summary>
        internal void Record(List<object> before)
        {
            if (restoring)
                return;
            undo.Push(before);
            redo.Clear();
        }

        public void Undo()
        {
            if (undo.Count == 0)
                return;
            redo.Push(model.Snapshot());
            Restore(undo.Pop());
        }

        public void Redo()
        {
            if (redo.Count == 0)
                return;
            undo.Push(model.Snapshot());
            Restore(redo.Pop());
        }

        private void Restore(List<object> nodes)
        {
            restoring = true;
            try
            {
                model.Nodes.Clear();
                foreach (INode node in nodes)
                    model.Nodes.Add(node);
            }
            finally
            {
                restoring = false;
            }
        }
    }

    /// <summary>All the nodes of a diagram, with its background and default styles.</summary>
    [Serializable]
    public class Model : Group
    {
        [NonSerialized]
        private EventSink eventSink = new EventSink();
        [NonSerialized]
        private HistoryManager historyManager;
        private List<object> lastSnapshot = new List<object>();

        public Model()
        {
            Init();
        }

        public Model(Model src) : base(src)
        {
            Init();
        }

        protected Model(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Init();
            BackgroundStyle.Color = Color.FromArgb(info.GetInt32("BackgroundColor"));
        }

        private void Init()
        {
            eventSink = new EventSink();
            historyManager = new HistoryManager(this);
            BackgroundStyle = new FillStyle { Color = Color.White };
            RenderingStyle = new RenderingStyle();
            ActiveLayers = new List<Layer> { new Layer("Default") };
            lastSnapshot = Snapshot();
            Nodes.Changed += (s, e) =>
            {
                historyManager.Record(lastSnapshot);
                lastSnapshot = Snapshot();
                Modified = true;
                eventSink.OnNodeCollectionChanged(e);
            };
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("BackgroundColor", BackgroundStyle.Color.ToArgb());
        }

        /// <summary>A model just read starts with no history and unmodified.</summary>
        internal override void AttachDeserialized()
        {
            base.AttachDeserialized();
            historyManager = new HistoryManager(this);
            lastSnapshot = Snapshot();
            Modified = false;
        }

        public override object Clone()
        {
            return new Model(this);
        }

        internal List<object> Snapshot()
        {
            List<object> list = new List<object>();
            foreach (object node in Nodes)
                list.Add(node);
            return list;
        }

        public EventSink EventSink
        {
            get { return eventSink; }
        }

        public HistoryManager HistoryManager
        {
            get { return historyManager; }
        }

        public FillStyle BackgroundStyle { get; private set; }
        public RenderingStyle RenderingStyle { get; private set; }
        public List<Layer> ActiveLayers { get; private set; }
        public bool Modified { get; set; }
        public bool BoundaryConstraintsEnabled { get; set; }
        public bool LineRoutingEnabled { get; set; }
        public bool LineBridgingEnabled { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal void RaisePropertyChanged(Node node, string container, string property)
        {
            Modified = true;
            eventSink.OnPropertyChanged(new PropertyChangedEventArgs(node, container, property));
        }

        internal void RaisePinPointChanged(Node node, PointF oldPoint, PointF newPoint)
        {
            Modified = true;
            eventSink.OnPinPointChanged(new PinPointChangedEventArgs(node, oldPoint, newPoint));
        }
    }

    /// <summary>A named set of symbols to drop on a diagram, kept in a file by the binary formatter.</summary>
    [Serializable]
    public class SymbolPalette : Model
    {
        public SymbolPalette()
        {
        }

        public SymbolPalette(SymbolPalette src) : base(src)
        {
        }

        public override object Clone()
        {
            return new SymbolPalette(this);
        }

        protected SymbolPalette(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        internal static SymbolPalette FromFile(string fileName)
        {
            using (FileStream stream = File.OpenRead(fileName))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Binder = Syncfusion.Runtime.Serialization.AppStateSerializer.CustomBinder;
                return (SymbolPalette)formatter.Deserialize(stream);
            }
        }
    }

    /// <summary>The dotted or lined grid drawn behind the nodes.</summary>
    [Serializable]
    public class GridInfo
    {
        public bool Visible { get; set; }
        public float HorizontalSpacing { get; set; } = 10f;
        public float VerticalSpacing { get; set; } = 10f;
        public bool SnapToGrid { get; set; }
        public GridStyle GridStyle { get; set; }
        public DashStyle DashStyle { get; set; }
        public float DashOffset { get; set; }
        public Color Color { get; set; } = Color.LightGray;
    }

    /// <summary>How a diagram shows its model: zoom, scroll origin, selection, handles and grid.</summary>
    [Serializable]
    public class View
    {
        private int magnification = 100;
        [NonSerialized]
        internal Controls.Diagram Owner;
        [NonSerialized]
        private NodeCollection selectionList = new NodeCollection();

        public View()
        {
        }

        /// <summary>Zoom in percent.</summary>
        public int Magnification
        {
            get { return magnification; }
            set { magnification = Math.Max(1, value); Owner?.Invalidate(); }
        }

        public PointF Origin { get; set; }

        public NodeCollection SelectionList
        {
            get { return selectionList ?? (selectionList = new NodeCollection()); }
        }

        public GridInfo Grid { get; } = new GridInfo();
        public Color BackgroundColor { get; set; } = Color.White;
        public Color HandleColor { get; set; } = Color.White;
        public Color HandleAnchorColor { get; set; } = Color.Black;
        public Color HandleDisabledColor { get; set; } = Color.Gray;
        public int HandleSize { get; set; } = 6;
        public float PasteOffsetX { get; set; } = 10f;
        public float PasteOffsetY { get; set; } = 10f;
        public bool MouseTrackingEnabled { get; set; } = true;

        public void ScrollBy(float dx, float dy)
        {
            Origin = new PointF(Origin.X + dx, Origin.Y + dy);
            Owner?.Invalidate();
        }

        /// <summary>Takes up the page settings again; the view is redrawn.</summary>
        public void RefreshPageSettings()
        {
            Owner?.Invalidate();
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            selectionList = new NodeCollection();
        }
    }

    /// <summary>What a diagram saves: its model and view.</summary>
    [Serializable]
    public class DiagramDocument
    {
        public DiagramDocument(Model model, View view)
        {
            Model = model;
            View = view;
        }

        public Model Model { get; }
        public View View { get; }
    }
}

namespace Syncfusion.Runtime.Serialization
{
    /// <summary>Reads back saved application state.</summary>
    public static class AppStateSerializer
    {
        /// <summary>Finds a saved type by its full name among the loaded assemblies, whatever the
        /// version or key the assembly had when it was saved.</summary>
        public static System.Runtime.Serialization.SerializationBinder CustomBinder { get; } = new LoadedAssemblyBinder();

        private class LoadedAssemblyBinder : System.Runtime.Serialization.SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type != null)
                    return type;
                foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    type = assembly.GetType(typeName, false);
                    if (type != null)
                        return type;
                }
                return null;
            }
        }
    }
}
