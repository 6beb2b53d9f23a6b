/*
 * Hosts a docked PropertyGrid that shows the properties of whatever is selected on an attached
 * Syncfusion diagram canvas. Assigning Canvas subscribes to the canvas selection-list events and
 * to the model's property and pin-point events, and outside design mode it shows the model at
 * once. A selection change rebuilds the grid's object list: a control node is shown through its
 * hosting control's "PT" object, and other nodes are shown as they are. Model property and
 * pin-point changes only refresh the grid. The two SetSelected methods let callers push a
 * selection directly, reading "PT" by reflection.
 */
using System;
using System.Reflection;
using S = Syncfusion.Windows.Forms.Diagram;
using SD = System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Diagram;
using Valnoria.LightRidge.DashBoardControlsLibrary;

namespace Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag
{
    [System.ComponentModel.Description("Property Editor control for nodes in a canvas."),
    System.ComponentModel.ToolboxItem(true)]
    public class PropertyEditor : System.Windows.Forms.Panel
    {
        private System.ComponentModel.Container components = null;		//required by the designer
        private Syncfusion.Windows.Forms.Diagram.Controls.Diagram canvas = null;    //the canvas control
        private PropertyGrid propGrid = null; 

        public PropertyEditor()
        {
            InitializeComponent();
            
            propGrid = new PropertyGrid();
            this.Controls.Add(propGrid);

            // Fill docking makes the grid take up the whole panel and resize with it.
            propGrid.Dock = DockStyle.Fill;
            //hook up the event handler for propertyvaluechanged event.
            propGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(PropertyGrid_ValueChanged);
        }
        /// <summary>
        /// Only the first node's "PT" value is shown, so its type must expose a public "PT"
        /// property. An empty collection clears the grid.
        /// </summary>
        public void SetSelectedObjects(NodeCollection nodes)
        {
            if (nodes.Count > 0)
            {
                Type nodeType = nodes[0].GetType();
                propGrid.SelectedObject = nodeType.GetProperty("PT").GetValue(nodes[0], null);
            }
            else
            {
               propGrid.SelectedObject = null;
            }
        }

        /// <summary>
        /// A null node leaves the grid unchanged. The equality test matches the exact Model type
        /// and not its subclasses, and that branch reads canvas.Model, so Canvas must be assigned
        /// first.
        /// </summary>
        public void SetSelectedObject(INode node)
        {
            if (node != null)
            {
                Type nodeType = node.GetType();

                if (nodeType == typeof(Model))
                    propGrid.SelectedObject = canvas.Model;
                else
                    propGrid.SelectedObject = nodeType.GetProperty("PT").GetValue(node, null);
            }
        }

        #region Properties

        public System.Windows.Forms.PropertyGrid PropertyGrid
        {
            get {return this.propGrid ; }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public Syncfusion.Windows.Forms.Diagram.Controls.Diagram Canvas
        {
            get { return canvas; }
            set
            {
                // Reassigning the same canvas does nothing, so handlers are never subscribed twice
                // to one canvas.
                if (canvas != value)
                {
                    // The old canvas's handlers are removed before switching, so that canvas no
                    // longer drives this grid.
                    if (canvas != null)
                    {
                        canvas.EventSink.SelectionListChanged -= new CollectionExEventHandler(EventSink_SelectionListChanged);
                        canvas.Model.EventSink.PropertyChanged -= new PropertyChangedEventHandler(EventSink_PropertyChanged);
                        canvas.Model.EventSink.PinPointChanged -= new PinPointChangedEventHandler(EventSink_PinPointChanged);
                        canvas.Disposed += new System.EventHandler(this.canvas_Disposed);
                    }
                    canvas = value;
                    if (canvas != null)
                    {
                        canvas.EventSink.SelectionListChanged += new CollectionExEventHandler(EventSink_SelectionListChanged);
                        canvas.Model.EventSink.PropertyChanged += new PropertyChangedEventHandler(EventSink_PropertyChanged);
                        canvas.Model.EventSink.PinPointChanged += new PinPointChangedEventHandler(EventSink_PinPointChanged);
                        // At design time the grid is not bound to the live model.
                        if (!DesignMode)
                        {
                            SetSelectedObject(canvas.Model);
                        }
                    }
                }
            }
        }
        #endregion

        void EventSink_PinPointChanged(PinPointChangedEventArgs evtArgs)
        {
            if (!DesignMode)
            {
                // Refresh only re-reads the values of the current selection and does not change
                // which objects are shown.
                propGrid.Refresh();
            }
        }

        void EventSink_PropertyChanged(PropertyChangedEventArgs evtArgs)
        {
            if (!DesignMode)
            {
                propGrid.Refresh();
            }
        }

        //Method to hook up on the selectionlist changed property
        void EventSink_SelectionListChanged(CollectionExEventArgs evtArgs)
        {
            // Notifications with no Element are ignored entirely.
            if (evtArgs.Element != null)
            {
                Node node = evtArgs.Element as Node;
                if (!DesignMode)
                {
                    // If the changed element is not a Node, or Elements is empty, the grid shows
                    // the canvas view itself instead of any nodes.
                    if (node == null || evtArgs.Elements.Count == 0)
                    {
                        propGrid.SelectedObject = canvas.View;
                        return;
                    }
                    // The array is sized to the selection list, so index i keeps selection order
                    // and the grid gets all selected items at once.
                    object[] objects = new object[canvas.View.SelectionList.Count];
                    for (int i = 0; i < canvas.View.SelectionList.Count; i++)
                    {
                        //Logic to display the node extendedproperties in the grid view.
                        if (canvas.View.SelectionList[i].GetType().BaseType == typeof(Node))////The  node is an extended node
                        {
                            Node n = canvas.View.SelectionList[i];
                            ControlNode controlNode = n as ControlNode;
                            // For a ControlNode the grid edits the "PT" object of its hosting
                            // control. Any other direct subclass of Node is shown as the node
                            // itself.
                            objects[i] = controlNode != null ? controlNode.HostingControl.GetType().GetProperty("PT").GetValue(controlNode.HostingControl, null) : n;
                        }
                        else
                        {
                            objects[i] = canvas.View.SelectionList[i];
                        }
                    }
                    // With several objects, PropertyGrid lists only the properties they have in
                    // common and applies each edit to all of them.
                    propGrid.SelectedObjects = objects;
                }
            }
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PropertyEditor));

        }
        #endregion

        //Method to hook up on the valuechanged event of the propertygrid.
        private void PropertyGrid_ValueChanged(object sender, PropertyValueChangedEventArgs evtArgs)
        {
            if (canvas != null)
            {

            }
        }

        private void canvas_Disposed(object sender, System.EventArgs e)
        {
            ;
        }

    }
}
