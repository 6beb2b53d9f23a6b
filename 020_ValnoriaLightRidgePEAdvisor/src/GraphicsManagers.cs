/*
 * Keeps one GraphicsManager per open canvas in a hashtable keyed by the manager's ID, tracks which
 * one is active, and re-raises each manager's UI events through events of its own (mostly with the
 * same names), so subscribers attach once here instead of to every manager. Creating a manager
 * registers it, makes it active and wires its events; RemoveGraphicsManager unwires, disposes and
 * drops it. It also listens to the project mode list, application reconnects and the run
 * controller: mode changes rebuild SelectedModes and rebind every manager's symbols, reconnects
 * remap them, and a run records each canvas's Modified flag at start and restores it at
 * completion. The public mapping and formatting methods act on the first selected node of the
 * active manager's canvas, open a modal dialog and write bindings, label state and property-table
 * entries from its result. HookUpEvents must be called for the run tracking to take effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Valnoria.Globals.Enums;

using Syncfusion.Windows.Forms.Diagram;
using Syncfusion.Windows.Forms.Diagram.Controls;

using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.IOScreen;

using Valnoria.LightRidge.PEAdvisor.GroupProperties;
using Valnoria.Lightridge.LRRUI;
using Valnoria.Lightridge.LRRUI.Controls;


using Logger = Valnoria.Utils.MessageLogger.Logger;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;
using PropertySpec = Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag.PropertySpec;
using PropertyBag = Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag.PropertyBag;
namespace Valnoria.LightRidge.PEAdvisor
{
	public class GraphicsManagers
	{
		/// <summary>
		/// Passed on to BindSymbols and UpdateLabels. OnMapProperties chooses REMAP when the symbol
		/// already has a "Bound Properties" entry and NORMAL otherwise, ApplyModes rebinds with
		/// NONE and a reconnect rebinds with REMAP.
		/// </summary>
		public enum PropertiesMappingMode { NORMAL, OPEN, REMAP, NONE};
        /// <summary>
        /// Handed from OnMapProperties to UpdateLabels unchanged; the BindSymbols calls in this
        /// class always pass NONE.
        /// </summary>
        public enum UserMode { OPERATOR, IMPLEMENTOR, NONE };
        public enum State { UNMAPPED, MAPPED, MODESCHANGE, OPEN };
        public enum FileDialogMode { Open, SaveAs }
        #region Members
        private Diagram diagram1;
		/// <summary>
		/// Backing field for ActiveManager; null when no manager is registered or when
		/// SetActiveGraphicsManager is given an unknown ID, and methods that use ActiveManager do
		/// not check it for null.
		/// </summary>
		private GraphicsManager _activeGraphicsManager;

		/// <summary>
		/// Created in the constructor and exposed by reference through SavedViews; this class never
		/// adds entries itself, callers fill it. Dispose sets it to null.
		/// </summary>
		private Hashtable _savedViews;
        private Hashtable _openedViews;
        
        BELLATORModes _bellatorModes;
        /// <summary>
        /// Maps each GraphicsManager's ID to the manager. Every loop, lookup and removal in this
        /// class goes through it, and Dispose sets it to null, so no other member should be called
        /// after Dispose.
        /// </summary>
        private Hashtable _hashGraphicsManagerList;
        
        /// <summary>
        /// Exposed through HashGmIDFileIDMap, whose setter can replace the whole table; no code in
        /// this class reads or writes its entries.
        /// </summary>
        private Hashtable _gmIDFileIDMap = new Hashtable();
        /// <summary>
        /// Copy of the application's label-visibility option flags. It is refreshed before a remap
        /// and after an accepted mapping dialog, and written back into the options when a symbol
        /// with no bound properties is mapped. It grows to the length of the option list and never
        /// shrinks.
        /// </summary>
        private List<bool> _defaultVisibilityList = new List<bool>();
        /// <summary>
        /// Read from the AppDomain slot "AppObject" in the constructor and subscribed to at once,
        /// so that slot must hold a BELLATORApp before the first instance is created.
        /// </summary>
        private BELLATORApp _app;
        /// <summary>
        /// Held as object; HideColumns tests it against IGridFactory first, then IGroupGridFactory,
        /// and does nothing if it implements neither.
        /// </summary>
        object _gridView;
        /// <summary>
        /// Maps manager ID to the canvas Model.Modified value recorded when a run started, so
        /// RunControllerObj_RunCompleted can put the flag back after the run's updates.
        /// </summary>
        Hashtable _modifiedEntries;

        #region GraphicsManager Events
        /// <summary>
        /// Each relay below checks for subscribers and re-raises with the sender and arguments it
        /// received, so handlers see the originating GraphicsManager as sender.
        /// </summary>
        public event CollectionExEventHandler CanvasSelectionChanged;
        public event CollectionExEventHandler ChildrenChangeComplete;
        public event EventHandler MapProperties;
        public event EventHandler ShowAttributeDetails;
        public event EventHandler SelectedAttributeDetails;
        public event EventHandler SetLabelsVisibility;
        public event EventHandler SelectDisplayUOM;
        public event EventHandler ViewTrend;
        public event EventHandler NodeDoubleClick;
        public event EventHandler OverrideValueClick;
        public event Valnoria.LightRidge.BusinessObjects.PropertyChanged LabelPropertyValueChanged;
        public event NodeMouseEventHandler LabelDoubleClick;
        public event NodeMouseEventHandler MouseEnter;
        public event EventHandler ChangeGridDimensions;
        public event EventHandler RemoveRow;
        public event EventHandler RemoveColumn;
        public event EventHandler ResetGridCell;
        public event EventHandler ResetNode;
        public event EventHandler SetCustomFormat;
        public event EventHandler SetCustomFormatGridCell;
        public event MouseEventHandler MouseUp;
        #endregion

        #region Constructor
		/// <summary>
		/// Every table is created before the mode and reconnect subscriptions, because those
		/// handlers enumerate _hashGraphicsManagerList and write SelectedModes.
		/// </summary>
		public GraphicsManagers()
		{
           
            _savedViews = new Hashtable();
            _openedViews = new Hashtable();
            _bellatorModes = new BELLATORModes();
            _hashGraphicsManagerList = new Hashtable();
            _modifiedEntries = new Hashtable();
            // ProjectModes is reached through the BELLATORModel type, so this subscription keeps
            // the instance reachable until Dispose removes it.
            BELLATORModel.ProjectModes.ModesChanged += new EventHandler(ProjectModes_ModesChanged);
            _app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            _app.ReconnectCompleted += new EventHandler(_app_ReconnectCompleted);
		}
        #endregion

        #region Public Properties
        /// <summary>
        /// Active Graphics Manager is the manager whose canvas is currently in focus
        /// </summary>
        public GraphicsManager ActiveManager
		{
			get{return _activeGraphicsManager;}
			set{_activeGraphicsManager = value;}
		}
		
        /// <summary>
        /// Collection of views saved in the view manager
        /// </summary>
		public Hashtable SavedViews
		{
			get{return _savedViews;}
		}

        /// <summary>
        /// Collection of views currently open in the project
        /// </summary>
        public Hashtable OpenedViews
        {
            get { return _openedViews; }
        }

        /// <summary>
        /// Collection of modes selected for the project
        /// </summary>
        public BELLATORModes SelectedModes
        {
            get { return _bellatorModes; }
        }

		
        /// <summary>
        /// Assigned by callers to whatever grid view is current; only HideColumns reads it.
        /// </summary>
        public object GridView
        {
            get { return _gridView; }
            set { _gridView = value; }
        }

        /// <summary>
        /// Setter allows a caller to swap in a different table; the field initializer gives an
        /// empty one by default.
        /// </summary>
        public Hashtable HashGmIDFileIDMap
        {
            get { return _gmIDFileIDMap; }
            set { _gmIDFileIDMap = value; }
        }

        /// <summary>
        /// Returns the live table, so callers see every later add and remove.
        /// </summary>
        public Hashtable HashGraphicsManagerList
        {
            get { return _hashGraphicsManagerList; }
        }
        #endregion

        #region GraphicsManager Methods
        /// <summary>
        /// Creates a new instance of GraphicsManager when a new view is created.
        /// </summary>
        public void CreateGraphicsManager()
        {
            // A manager for a new view takes its canvas background, handle, shadow, grid and line
            // colours from the application's colour scheme; the fileID overload does not set these
            // here.
            GraphicsManager graphicsManagerObj = new GraphicsManager();
            graphicsManagerObj.CanvasObj.Model.BackgroundStyle.Color = _app.LRRUIManagerObj.ColorSchemeObj.Canvas.BackgroundColor;
            graphicsManagerObj.CanvasObj.View.HandleAnchorColor = _app.LRRUIManagerObj.ColorSchemeObj.Canvas.HandleAnchorColor;
            (graphicsManagerObj.CanvasObj).Model.ShadowStyle.Color = _app.LRRUIManagerObj.ColorSchemeObj.Canvas.ShadowColor;
            graphicsManagerObj.CanvasObj.View.HandleColor = _app.LRRUIManagerObj.ColorSchemeObj.Canvas.HandleColor;
            graphicsManagerObj.CanvasObj.View.HandleDisabledColor = _app.LRRUIManagerObj.ColorSchemeObj.Canvas.DisableColor;
            graphicsManagerObj.CanvasObj.View.Grid.Color = _app.LRRUIManagerObj.ColorSchemeObj.Canvas.GridColor;
            (graphicsManagerObj.CanvasObj).Model.LineStyle.LineColor = _app.LRRUIManagerObj.ColorSchemeObj.Canvas.LineColor;
            
            
            // Hashtable.Add throws ArgumentException if this ID is already registered, which
            // happens before the manager becomes active or has its events wired.
            _hashGraphicsManagerList.Add(graphicsManagerObj.ID, graphicsManagerObj);
            // The new manager becomes the active one straight away, so the mapping methods act on
            // the newest canvas until another is activated.
            SetActiveGraphicsManager(graphicsManagerObj.ID);

            WireGMEvents(graphicsManagerObj);
        }

        /// <summary>
        /// Creates a new instance of GraphicsManager when a view is opened.
        /// </summary>
        /// <param name="fileID"></param>
        public void CreateGraphicsManager(string fileID)
        {
            // Same registration, activation and wiring order as the parameterless overload, minus
            // the colour-scheme setup.
            GraphicsManager graphicsManagerObj = new GraphicsManager(fileID);
            _hashGraphicsManagerList.Add(graphicsManagerObj.ID, graphicsManagerObj);
            SetActiveGraphicsManager(graphicsManagerObj.ID);

            WireGMEvents(graphicsManagerObj);

        }

        /// <summary>
        /// Set the current Graphics Manager
        /// </summary>
        /// <param name="ID">ID of the GraphicsManager</param>
        public void SetActiveGraphicsManager(string ID)
        {
            // An unknown ID clears ActiveManager instead of leaving the previous one active.
            if (_hashGraphicsManagerList.Contains(ID))
                ActiveManager = _hashGraphicsManagerList[ID] as GraphicsManager;
            else
                ActiveManager = null;
        }

        /// <summary>
        /// Each manager's canvas model raises its node-list changes here until UnWireGMEvents
        /// detaches them. ViewTrend is wired here but not unwired.
        /// </summary>
        private void WireGMEvents(GraphicsManager gm)
        {
            
                // The node-collection event of the canvas model is relayed as
                // ChildrenChangeComplete. The other subscriptions feed the relays below, and each
                // one has a matching removal in UnWireGMEvents except ViewTrend.
                gm.CanvasObj.Model.EventSink.NodeCollectionChanged += new CollectionExEventHandler(diagram1_ChildrenChangeComplete);
                gm.MapProperties += new EventHandler(gm_MapProperties);
                gm.ShowAttributeDetails += new EventHandler(gm_ShowAttributeDetails);
                gm.SelectedAttributeDetails += new EventHandler(gm_SelectedAttributeDetails);
                gm.SetLabelsVisibility += new EventHandler(gm_SetLabelsVisibility);
                gm.SelectDisplayUOM += new EventHandler(gm_SelectDisplayUOM);
                gm.ViewTrend += new EventHandler(gm_ViewTrend);
                gm.NodeDoubleClick += new EventHandler(gm_NodeDoubleClick);
                gm.OverRideValueClick += new EventHandler(gm_OverRideValueClick);
                gm.LabelPropertyValueChanged += new Valnoria.LightRidge.BusinessObjects.PropertyChanged(gm_LabelPropertyValueChanged);
                gm.ChangeGridDimensions += new EventHandler(gm_ChangeGridDimensions);
                gm.RemoveRow += new EventHandler(gm_RemoveRow);
                gm.RemoveColumn += new EventHandler(gm_RemoveColumn);
                gm.SetCustomFormat += new EventHandler(gm_SetCustomFormat);
                gm.SetCustomFormatGridCell += new EventHandler(gm_SetCustomFormatGridCell);
                gm.MouseUp += new MouseEventHandler(gm_MouseUp);
                gm.ResetGridCell += new EventHandler(gm_ResetGridCell);
                gm.ResetNode += new EventHandler(gm_ResetNode);
            

        }

        /// <summary>
        /// The relay handlers from here on all follow the same null check and re-raise; none of
        /// them change the arguments.
        /// </summary>
        void gm_RemoveColumn(object sender, EventArgs e)
        {
            if (RemoveColumn != null)
            {
                RemoveColumn(sender, e);
            }
        }

        void gm_RemoveRow(object sender, EventArgs e)
        {
            if (RemoveRow != null)
            {
                RemoveRow(sender, e);
            }
        }

        void gm_ResetGridCell(object sender, EventArgs e)
        {
            if (ResetGridCell != null)
            {
                ResetGridCell(sender, e);
            }
        }

        void gm_ResetNode(object sender, EventArgs e)
        {
            if (ResetNode != null)
            {
                ResetNode(sender, e);
            }
        }


        void gm_MouseUp(object sender, MouseEventArgs e)
        {
            if (MouseUp != null)
            {
                MouseUp(sender, e);
            }
        }

   

        /// <summary>
        /// The canvas is terminated before the handlers are removed. Each removal builds a new
        /// delegate, which still matches the one added in WireGMEvents because delegate equality
        /// compares the target object and the method.
        /// </summary>
        private void UnWireGMEvents(GraphicsManager gm)
        {
            gm.TerminateCanvas();
            gm.CanvasObj.Model.EventSink.NodeCollectionChanged -= new CollectionExEventHandler(diagram1_ChildrenChangeComplete);
            gm.MapProperties -= new EventHandler(gm_MapProperties);
            gm.ShowAttributeDetails -= new EventHandler(gm_ShowAttributeDetails);
            gm.SelectedAttributeDetails -= new EventHandler(gm_SelectedAttributeDetails);
            gm.SetLabelsVisibility -= new EventHandler(gm_SetLabelsVisibility);
            gm.SelectDisplayUOM -= new EventHandler(gm_SelectDisplayUOM);
            gm.NodeDoubleClick -= new EventHandler(gm_NodeDoubleClick);
            gm.OverRideValueClick -= new EventHandler(gm_OverRideValueClick);
            gm.LabelPropertyValueChanged -= new Valnoria.LightRidge.BusinessObjects.PropertyChanged(gm_LabelPropertyValueChanged);
            gm.ChangeGridDimensions -= new EventHandler(gm_ChangeGridDimensions);
            gm.RemoveRow -= new EventHandler(gm_RemoveRow);
            gm.RemoveColumn -= new EventHandler(gm_RemoveColumn);
            gm.SetCustomFormat -= new EventHandler(gm_SetCustomFormat);
            gm.SetCustomFormatGridCell -= new EventHandler(gm_SetCustomFormatGridCell);
            gm.MouseUp -= new MouseEventHandler(gm_MouseUp);
            gm.ResetGridCell -= new EventHandler(gm_ResetGridCell);
            gm.ResetNode -= new EventHandler(gm_ResetNode);

        }

        /// <summary>
        /// Clears the tables and removes this instance from the static mode list, the run
        /// controller and the reconnect event. Removing a handler that HookUpEvents never added has
        /// no effect, so this works whether or not HookUpEvents ran.
        /// </summary>
        public void Dispose()
        {
            _savedViews = null;
            _openedViews = null;
            _bellatorModes = null;
            _hashGraphicsManagerList = null;
            _modifiedEntries = null;
            BELLATORModel.ProjectModes.ModesChanged -= new EventHandler(ProjectModes_ModesChanged);
            _app.RunControllerObj.RunStarted -= new RunStartedDel(RunControllerObj_RunStarted);
            _app.RunControllerObj.RunCompleted -= new EventHandler(RunControllerObj_RunCompleted);
            _app.ReconnectCompleted -= new EventHandler(_app_ReconnectCompleted);
            _app.RunControllerObj.RunCycleCompleted -= new EventHandler(RunControllerObj_RunCycleCompleted);
        }

        /// <summary>
        /// Remove GraphicsManager from the global list
        /// </summary>
        /// <param name="ID">ID of the GraphicsManager</param>
        public void RemoveGraphicsManager(string ID)
        {
            // An unknown ID skips the removal but still reaches the empty-list check below.
            if (_hashGraphicsManagerList.Contains(ID))
            {
                // Events are unwired before the entry leaves the table and before Dispose, so a
                // disposing manager can no longer reach these relays.
                UnWireGMEvents(_hashGraphicsManagerList[ID] as GraphicsManager);
                GraphicsManager gm = _hashGraphicsManagerList[ID] as GraphicsManager;
                _hashGraphicsManagerList.Remove(ID);
                gm.Dispose();
                gm = null;
            }
            // With no manager left, none is active.
            if (_hashGraphicsManagerList.Count == 0)
            {
                ActiveManager = null;
            }
        }

        #endregion

        #region Graphics Manager Event Handling functions

        /// <summary>
        ///  Raises the Canvas Selection Changed event
        /// </summary>
        /// <param name="evtArgs"></param>
        private void diagram1_ChildrenChangeComplete(CollectionExEventArgs evtArgs)
        {

            // Raised for node additions and removals on any registered canvas, not only the active
            // one.
            if (ChildrenChangeComplete != null)
            {
                ChildrenChangeComplete(evtArgs);
            }
            

        }
		
		/// <summary>
        /// Event triggered on NodeDoubleclick
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void gm_NodeDoubleClick(object sender, EventArgs e)
        {
           
            if (NodeDoubleClick != null)
            {
                NodeDoubleClick(sender, e);
            }
        }

        /// <summary>
        /// Event triggered when the modes are changed from the dialog
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">Event Arguments</param>
        private void ProjectModes_ModesChanged(object sender, EventArgs e)
        {
            // Mode edits from the modes dialog flow into SelectedModes and every manager's
            // symbols, then the grid view's mode columns are updated.
            ApplyModes();
            HideColumns();
        }
		
        /// <summary>
        /// Note the spelling difference: the manager's OverRideValueClick is re-raised as this
        /// class's OverrideValueClick.
        /// </summary>
        private void gm_OverRideValueClick(object sender, EventArgs e)
        {
           
            if (OverrideValueClick != null)
            {
                OverrideValueClick(sender, e);
            }
        }
		
        /// <summary>
        /// Event handler for Project Run Started event. Variable is set to check if the run is stopped while it is executing.
        /// </summary>
        /// <param name="e"></param>
        void RunControllerObj_RunStarted(RunStartedEventArgs e)
        {
            // Records each canvas's Modified flag only if its ID has no entry yet. For example, if
            // a run starts with Modified=false and is stopped, the entry survives the completion;
            // when the next run starts, the original false is kept rather than whatever the flag
            // then holds.
            foreach (DictionaryEntry de in _hashGraphicsManagerList)
            {
                GraphicsManager targetObj=de.Value as GraphicsManager;
                Canvas currCanvasObj = targetObj.CanvasObj;
                if (!_modifiedEntries.ContainsKey(targetObj.ID))
                _modifiedEntries.Add(targetObj.ID, currCanvasObj.Model.Modified);
 
            }
        }

        /// <summary>
        /// Event handler for Project Run CycleCompleted event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RunControllerObj_RunCycleCompleted(object sender, EventArgs e)
        {
            foreach (DictionaryEntry de in _hashGraphicsManagerList)
            {
                GraphicsManager targetObj = de.Value as GraphicsManager;
                Canvas currCanvasObj = targetObj.CanvasObj;
               
            }

        }

        /// <summary>
        /// Event handler for Project Run Completed event.
        /// Variable is set to check if the run is stopped while it is executing.
        /// If not stopped, the modified flag should not be changed while canvases are open. 
        /// If there exists a new symbol during run, it shoudnt get saved if project is not saved.
        ///(flag taken from the HashTable).
        /// </summary>
        /// <param name="e"></param>
        void RunControllerObj_RunCompleted(object sender, EventArgs e)
        {
             // Puts back the recorded flag for each manager that has an entry, so changes made by
             // the run do not mark the canvas as unsaved. Managers created during the run have no
             // entry and keep their current flag.
             foreach (DictionaryEntry de in _hashGraphicsManagerList)
             {
                     GraphicsManager targetObj = de.Value as GraphicsManager;
                     if (_modifiedEntries.ContainsKey(targetObj.ID))
                     {
                         (targetObj.CanvasObj).Model.Modified = (bool)_modifiedEntries[targetObj.ID];
                     }
             }
             // The entries are kept after a stopped run so the next completion can restore the
             // flag from before the first run, as traced in RunControllerObj_RunStarted.
             if (!isStopped)
                 _modifiedEntries.Clear();
                 
             // Reset for every completion, so a stop only affects the completion that follows it.
             isStopped = false;
        }

        void gm_LabelPropertyValueChanged(object sender, string propertyName)
        {
               if (LabelPropertyValueChanged != null)
               {
                   LabelPropertyValueChanged(sender, propertyName);
               }

        }

		/// <summary>
		/// Set by the RunStopped handler and read and cleared in RunControllerObj_RunCompleted.
		/// </summary>
		private bool isStopped = false;
		void RunControllerObj_RunStopped(object sender, EventArgs e)
		{
			isStopped = true;
		}
		
        /// <summary>
        /// Event is triggered when the properties are mapped from the PropertyDialog
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">Event Arguments.</param>
        private void gm_MapProperties(object sender, EventArgs e)
        {
            if (MapProperties != null)
            {
                MapProperties(sender, e);
            }
        }

        /// <summary>
        /// Event triggered when attribute details are shown
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">Event Arguments</param>
        private void gm_ShowAttributeDetails(object sender, EventArgs e)
        {
            if (ShowAttributeDetails != null)
            {
                ShowAttributeDetails(sender, e);
            }
        }

        /// <summary>
        /// Event triggered when Details are shown from the right click context 
        /// menu.
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">Arguments</param>
        private void gm_SelectedAttributeDetails(object sender, EventArgs e)
        {
            if (SelectedAttributeDetails != null)
            {
                SelectedAttributeDetails(sender, e);
            }
        }

        /// <summary>
        /// Event triggered when the displayUOM is to be changed
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">Event arguments</param>
        private void gm_SelectDisplayUOM(object sender, EventArgs e)
        {
            if (SelectDisplayUOM != null)
            {
                SelectDisplayUOM(sender, e);
            }
        }

        /// <summary>
        /// Event triggered when trends/Span needs to be shown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gm_ViewTrend(object sender, EventArgs e)
        {
            if (ViewTrend != null)
            {
                ViewTrend(sender, e);
            }
        }

        /// <summary>
        /// After reconnecting, every registered manager rebinds its symbols with the current
        /// SelectedModes in REMAP mode; null table values are skipped.
        /// </summary>
        private void _app_ReconnectCompleted(object sender, EventArgs e)
        {
            foreach (DictionaryEntry de in _hashGraphicsManagerList)
            {
                if (de.Value != null)
                {
                    GraphicsManager gm = de.Value as GraphicsManager;
                    gm.BindSymbols(SelectedModes, PropertiesMappingMode.REMAP, UserMode.NONE);
                }
            }

        }

        /// <summary>
        /// Event triggered when labels visibility is toggled.
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">Event arguments</param>
        private void gm_SetLabelsVisibility(object sender, EventArgs e)
        {

            if (SetLabelsVisibility != null)
            {
                SetLabelsVisibility(sender, e);
            }

        }

        #region Grid Events

        private void gm_ChangeGridDimensions(object sender, EventArgs e)
        {
            if (ChangeGridDimensions != null)
            {
                ChangeGridDimensions(sender, e);
            }
        }

        #endregion

        private void gm_SetCustomFormat(object sender, EventArgs e)
        {
            if (SetCustomFormat != null)
            {
                SetCustomFormat(sender, e);
            }
        }

        private void gm_SetCustomFormatGridCell(object sender, EventArgs e)
        {
            if (SetCustomFormatGridCell != null)
            {
                SetCustomFormatGridCell(sender, e);
            }
        }

        #endregion
        #endregion

    

        #region Public Methods
        /// <summary>
        /// Only one of the two interfaces is used: a view that implements IGridFactory never gets
        /// the IGroupGridFactory call. If GridView is null, both casts give null and nothing
        /// happens.
        /// </summary>
        public void HideColumns()
        {
            IGridFactory iGridObj = this.GridView as IGridFactory;
            if (iGridObj != null)
                iGridObj.HideModes();
            else
            {
                IGroupGridFactory iGroupObj = this.GridView as IGroupGridFactory;
                if (iGroupObj != null)
                    iGroupObj.HideModes();
            }
        }

        /// <summary>
        /// Called when the selection of modes is changed from the ModesDialog. If binded, recalculated the columns in the grid based on the new modes.
        /// Also, if the Symbol is mapped, the label properties are changed to the new selected modes.
        /// </summary>
        public void ApplyModes()
        {
            // Rebuilt from scratch on each call. Only modes with ViewSelection set and a non-blank
            // ModeTypeID are added, and the Contains check keeps a mode from being added twice.
            SelectedModes.Clear();
            foreach (BELLATORMode bellatorModeObj in BELLATORModel.ProjectModes)
            {
                if (bellatorModeObj.ViewSelection && (bellatorModeObj.ModeTypeID != null) && !(bellatorModeObj.ModeTypeID.Trim().Equals("")))
                {
                    if (!SelectedModes.Contains(bellatorModeObj))
                        SelectedModes.Add(bellatorModeObj);
                    else
                        if ((bellatorModeObj != null) && (bellatorModeObj.ModeTypeID.Trim().Equals("")) && SelectedModes.Contains(bellatorModeObj))
                        {
                            SelectedModes.Remove(bellatorModeObj);
                        }
                }
            }

            // Every manager rebinds with the rebuilt mode set in NONE mapping mode, so any canvas,
            // not just the active one, reflects the new selection.
            IDictionaryEnumerator enumerator = _hashGraphicsManagerList.GetEnumerator();
            while (enumerator.MoveNext())
            {
                DictionaryEntry de = (DictionaryEntry)enumerator.Current;
                if (de.Value != null)
                {
                    GraphicsManager gm = de.Value as GraphicsManager;
                    gm.BindSymbols(SelectedModes, PropertiesMappingMode.NONE, UserMode.NONE);
                }
            }
            HideColumns();
        }

        /// <summary>
        /// Has no exception handler. It expects an active manager whose first selected node is a
        /// DynamicGridcontainer with a selected cell that has a PlantItem; otherwise a
        /// NullReferenceException reaches the caller.
        /// </summary>
        public void OnGridCellMapping()
        {
            Canvas canvas = ActiveManager.CanvasObj;
            DynamicGridcontainer dynamicGridObj = canvas.Controller.SelectionList.First as DynamicGridcontainer;
          
            GridCell gridCell = dynamicGridObj.SelectedCell;

            ISymbolPropertiesMapping symbolPropertiesMap = null;
                // The mapping source depends on the cell's plant item: aggregate items use
                // AggregatesMapping, every other type uses SiteComponentMapping.
                if (gridCell.PlantItem.SiteItemType == PlantItemType.AGGREGATE)
                {
                symbolPropertiesMap = new AggregatesMapping();
            }
            else {
                symbolPropertiesMap = new SiteComponentMapping();
            }
            GridCellMappingDialog dlg = new GridCellMappingDialog(symbolPropertiesMap, dynamicGridObj.PT,
                dynamicGridObj.SelectedCell, true);
            // The dialog is modal on the main frame; any result other than OK leaves the cell and
            // its property table unchanged.
            DialogResult results = dlg.ShowDialog(_app.MainFrame);
            if(results == DialogResult.OK)
            {
                BELLATORMode selectedModeObj = dlg.SelectedMode;
                List<IPropertyValue> selectedValues = dlg.SelectedValues;
                IProperty selectedThing = dlg.SelectedItem;

                // Only values whose mode ID equals the dialog's selected mode are applied, and
                // nothing is applied when no mode was selected.
                foreach (IPropertyValue selectedValue in selectedValues)
                {
                    if (selectedModeObj != null)
                    {
                        if (selectedModeObj.ModeId == selectedValue.GetModeID())
                        {
                            string propID = selectedValue.GetPropertyID();
                            // A cell already bound to the same property and mode is left as it is;
                            // any difference triggers a full unbind and rebind.
                            if ((propID != gridCell.PropertyID) || (selectedModeObj.ModeId != gridCell.ModeID))
                            {
                                // Both bindings are removed while gridCell.Tag still holds the old
                                // value, because the Tag is cleared just after.
                                ActiveManager.BELLATORBindingManagerObj.RemoveBinding(gridCell.Tag, "PropertyValue",gridCell, true);
                                ActiveManager.BELLATORBindingManagerObj.RemoveBinding(gridCell.Tag, "ErrCode", gridCell, true);

                                gridCell.IsBinded = false;
                                
                                gridCell.Tag = null;
                                gridCell.ModeID = null;
                                gridCell.Type = null;
                                gridCell.PropertyID = null;

                                gridCell.BackgroundStyle.Color = System.Drawing.Color.Transparent;
                                gridCell.Text = "";
                                gridCell.Description = "";

                                gridCell.FontStyle.Style=System.Drawing.FontStyle.Regular;

                                // for repeating prop-values clearing the proptable and modifying nevalue accordingly
                                PropertyTable PT = dynamicGridObj.PT;
                                // Walks backwards so that removing an entry never shifts one not
                                // yet visited; with three properties, indexes 2, 1 and 0 are
                                // checked in that order.
                                for (int counter = ((PropertyBag)PT).Properties.Count; counter > 0; counter--)
                                {
                                    PropertySpec property = ((PropertyBag)PT).Properties[counter - 1];
                                    if (property.Category == "Bound Properties")
                                    {
                                        ((PropertyBag)PT).Properties.Remove(property);
                                    }
                                }

                                // The new value becomes the cell's Tag, which
                                // ChangeUOMSetDefinationForSelectedSymbols later reads as an
                                // IPropertyValue.
                                gridCell.Tag = selectedValue;
                                gridCell.ModeID = selectedValue.GetModeID();
                                gridCell.Type = selectedValue.GetObjectType();
                                   

                                    // The cell text follows the value's PropertyValue. Error-code
                                    // colouring is bound only for non-aggregate items.
                                    ActiveManager.BELLATORBindingManagerObj.AddBinding(selectedValue, "PropertyValue", gridCell, "Text");
                                    if (gridCell.PlantItem.SiteItemType != PlantItemType.AGGREGATE)
                                    {
                                        ActiveManager.BELLATORBindingManagerObj.AddBinding(selectedValue, "ErrCode", gridCell, "LabelColorCode");
                                    }

                                    // Converts the text into the dialog's display unit and stores
                                    // that unit on the cell. With no unit chosen, Description
                                    // stays empty and the text is whatever the binding supplied.
                                    if (dlg.UIUOMID != null)
                                    {
                                        gridCell.Text = selectedValue.GetPropertyValueForUOM(selectedValue.GetUOMID(), dlg.UIUOMID, selectedValue.GetPropertyValue());
                                        gridCell.Description = selectedThing.GetName() + "(" + selectedModeObj.ModeName + ")";
                                        gridCell.UIUOMID = dlg.UIUOMID;
                                        gridCell.UOMTypeID = dlg.UOMTypeID; 
                                    }

                                dynamicGridObj.SelectedCell.IsBinded = true;

                                // The check compares the type name as a string. Qualifier values
                                // take their ID and property ID from the qualifier fields, while
                                // other values use the dialog item's ID and the value's ID.
                                if (gridCell.Type.Name == "BELLATORSiteGroupPropertyQualifierValue")
                                {
                                    BELLATORSiteGroupPropertyQualifierValue siteGpQualPropVal = (BELLATORSiteGroupPropertyQualifierValue)selectedValue;
                                    gridCell.ID = siteGpQualPropVal.LookUpQualifierID;
                                    gridCell.PropertyID = siteGpQualPropVal.GroupPropertyID;
                                }
                                else
                                {
                                    gridCell.PropertyID = selectedThing.GetID();
                                    dynamicGridObj.SelectedCell.ID = selectedValue.GetID();
                                }
                                    // The added spec goes in the "Bound Properties" category,
                                    // which is the category the backward removal loop clears and
                                    // that OnMapProperties uses to detect a remap.
                                    int index = ((PropertyBag)PT).Properties.Add(new PropertySpec(selectedThing.GetName() + "(" + selectedModeObj.ModeName + ")",
                                        typeof(string),
                                        "Bound Properties",
                                        selectedThing.GetName(),
                                        selectedValue.GetPropertyValue(), "",
                                        typeof(string), selectedValue.GetID()));
                                    // A BrowsableAttribute of false keeps the new spec out of a
                                    // property grid display while it stays in the bag.
                                    System.Attribute[] attributes = new System.Attribute[1];
                                    System.ComponentModel.BrowsableAttribute readOnlyAttr = new System.ComponentModel.BrowsableAttribute(false);
                                    attributes[0] = readOnlyAttr;
                                    ((PropertyBag)PT).Properties[index].AttributesNew = attributes;
                                    // Applies the colour for the new value to the cell after the
                                    // binding and property entry are in place.
                                    GraphicsUtilities.SetColor(dynamicGridObj.SelectedCell, selectedValue);
                                }
                            }
                        }
                    }
                }
            }

        
        /// <summary>
        /// Binds Seleted modes to Graphics Symbols
        /// Also handles Override Value from ALM
        /// Called from main to handle remap and open
        /// </summary>
        public void OnMapProperties(UserMode userMode)
        {
            
            // Any exception is caught and logged at ERROR level with the prefix "MapProperties :",
            // so a failure ends the mapping without reaching the caller.
            try
            {
                // Without a selected mode the user is told to pick one, the modes dialog opens and
                // mapping stops; the user has to start the mapping again.
                if (!CheckForSelectedModes())
                {
                    return;
                }

                Canvas canvas = ActiveManager.CanvasObj;

                // Only the first selected node is mapped, and it has to be a Group; anything else
                // returns silently.
                Group targetSymbol = canvas.Controller.SelectionList.First as Group;
                if (targetSymbol == null)
                    return;
                ISymbolPropertiesMapping symbolPropertiesMap;
                // The mapping source is picked by comparing the runtime type name with
                // "Aggregates".
                if (targetSymbol.GetType().Name == "Aggregates")
                    symbolPropertiesMap = new AggregatesMapping();
                else
                    symbolPropertiesMap = new SiteComponentMapping();
                // A symbol without a "PlantItem" container cannot be mapped and gets the
                // no-details message instead.
                if (targetSymbol.GetPropertyContainerByName("PlantItem") != null)
                {

                    PropertyTable PT = (targetSymbol.GetPropertyContainerByName("PT") as PropertyTable);
                    PropertiesMappingMode mode = PropertiesMappingMode.NORMAL;
                    // The first "Bound Properties" entry switches the mode to REMAP, captures the
                    // symbol's label visibility and ends the scan; if there is no such entry the
                    // mode stays NORMAL.
                    foreach (PropertySpec propertyObj in ((PropertyBag)PT).Properties)
                    {
                        if (propertyObj.Category == "Bound Properties")
                        {
                            mode = PropertiesMappingMode.REMAP;
                            if (mode == PropertiesMappingMode.REMAP)
                            {
                                SetLocalVisiblityOnRemap(targetSymbol);
                            }
                            break;
                        }
                    }

                    // For a first-time mapping, the visibility flags saved earlier are written
                    // back into the application options, replacing any values a previous remap
                    // left there.
                    if (mode != PropertiesMappingMode.REMAP)
                    {
                        if (_defaultVisibilityList.Count != 0)
                        {
                            for (int index = 0; index < _defaultVisibilityList.Count; index++)
                            {
                                _app.GetOptions().GraphicsLblsVisibility[index] = _defaultVisibilityList[index];
                            }
                        }
                    }
                   
                 
                    PropertiesMap propertiesMap = new PropertiesMap(symbolPropertiesMap, PT, targetSymbol);
                    if (propertiesMap.ShowDialog(_app.MainFrame) == DialogResult.OK)
                    {
                        // Resetting alignment clears the labels and downgrades the mode to NORMAL,
                        // so UpdateLabels lays the labels out fresh even for a symbol that was
                        // already bound.
                        if (propertiesMap.ResetAlignment)
                        {
                            GraphicsUtilities.ResetLabels(targetSymbol);
                            targetSymbol.Labels[0].BackgroundStyle.Color = System.Drawing.Color.Transparent;
                            mode = PropertiesMappingMode.NORMAL;
                        }
                            // After an accepted dialog, the current option flags are saved so a
                            // later first-time mapping can restore them.
                            for (int index = 0; index <  _app.GetOptions().GraphicsLblsVisibility.Count; index++)
                            {
                                if (_defaultVisibilityList.Count > index)
                                {
                                    _defaultVisibilityList[index] = _app.GetOptions().GraphicsLblsVisibility[index];
                                }
                                else
                                {
                                    _defaultVisibilityList.Add(_app.GetOptions().GraphicsLblsVisibility[index]);
                                }
                            }
                            ActiveManager.UpdateLabels(targetSymbol, SelectedModes, propertiesMap.SelectedProperties, mode, userMode, propertiesMap.SetEquipmentName);
                            // Registers the symbol in the label controller's collection under the
                            // value of its "ID" property container, replacing any earlier entry
                            // for that key.
                            ActiveManager.LabelControllerObj.BusinessObjectCollection[targetSymbol.GetPropertyContainerByName("ID")] = targetSymbol;
                    }
                    
                }
                else
                {
                    MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_NODETAILS", "SID_LABEL",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }
            catch (Exception ex)
            {
                Logger.LogMessage(typeof(GraphicsManagers), "MapProperties :" + ex.Message, Logger.Level.ERROR);
            }
        }

        /// <summary>
        /// Saves the option flags first, then loads the visibility of the symbol's mode labels into
        /// the list returned by GraphicsLblsVisibility. Label 0 fills slot 0 and sets the next
        /// checkpoint to 3. At each checkpoint, a parent label moves it on by 2 and a UOM label by
        /// 5; when the label has text, it also fills the next slot. For example, if label 3 is a
        /// parent with text and label 5 a UOM with text, they fill slots 1 and 2 and the next
        /// checkpoint is 10. The last label is never visited.
        /// </summary>
        public void SetLocalVisiblityOnRemap(Group targetSymbol)
        {
            LabelCollection labelCollObj = targetSymbol.Labels;
            List<bool> localVisiblityList = new List<bool>();
            int parentLabels = 0;
            int modeCounter = 0;
            for(int index = 0 ; index < _app.GetOptions().GraphicsLblsVisibility.Count ; index++)
            { 
                if (_defaultVisibilityList.Count > index)
                {
                    _defaultVisibilityList[index] = _app.GetOptions().GraphicsLblsVisibility[index];
                }
                else
                {
                    _defaultVisibilityList.Add(_app.GetOptions().GraphicsLblsVisibility[index]);
                }
            }
            for (int index = 0; index < labelCollObj.Count - 1; index++)
            {
                // This takes a reference to whatever list the options return, so the writes below
                // go to that list and are not kept in a list of their own.
                localVisiblityList = _app.GetOptions().GraphicsLblsVisibility;
                BELLATORLabel labelObj = labelCollObj[index] as BELLATORLabel;
                if (index == 0)
                {
                    localVisiblityList[0] = labelObj.Visible;
                    parentLabels = parentLabels + 3;
                    modeCounter++;
                }
                if (index == parentLabels)
                {
                    if (labelObj != null)
                    {
                        // Blank, unparented parent or UOM labels move the checkpoint on without
                        // using a slot, so later mode labels still fill consecutive slots.
                        if (labelObj.ParentID == "" && labelObj.Text == "" && labelObj.IsParent == true)
                        {
                            parentLabels = parentLabels + 2;
                        }
                        else if (labelObj.ParentID == "" && labelObj.Text == "" && labelObj.IsUOM == true)
                        {
                            parentLabels = parentLabels + 5;
                        }
                        else if (labelObj.IsParent == true)
                        {
                            localVisiblityList[modeCounter] = labelObj.Visible;
                            modeCounter++;
                            parentLabels = parentLabels + 2;
                        }
                        else if (labelObj.IsUOM == true)
                        {
                            localVisiblityList[modeCounter] = labelObj.Visible;
                            modeCounter++;
                            parentLabels = parentLabels + 5;
                        }
                    }
                   
                }
            }
        }


        /// <summary>
        ///  Checks if any modes are selected for project if not it prompts user to select one.
        /// </summary>
        private bool CheckForSelectedModes()
        {
            // Gatekeeper for OnMapProperties: an empty mode set shows a stop message and opens the
            // modes dialog, and the caller abandons the operation.
            if (SelectedModes.Count == 0)
            {
                MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SELECT_MODE", "SID_LABEL",
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
                _app.LRRUIManagerObj.ShowModesDialog();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Change UOM for UOMType of Selected Symbols
        /// </summary>
        public void ChangeUOMSetDefinationForSelectedSymbols(string measSysID)
        {
            // Expects a non-null ActiveManager and has no exception handler. Selection items are
            // cast to PathNode by the foreach, so any other item type throws InvalidCastException.
            Canvas canvas = ActiveManager.CanvasObj;
            if (canvas != null)
            {
                if (canvas.Controller.SelectionList.Count > 0)
                {
                    foreach (PathNode grp in canvas.Controller.SelectionList)
                    {
                        // The type comparison is exact, so a subclass of DynamicGridcontainer is
                        // handled by the label branch below.
                        if (grp.GetType() == typeof(DynamicGridcontainer))
                        {
                            foreach (Syncfusion.Windows.Forms.Diagram.Label label in grp.Labels)
                            {
                                // Label 0 of a grid container is skipped; every other label is
                                // treated as a GridCell.
                                if (grp.Labels[0] == label)
                                {
                                    continue;
                                }
                                GridCell cell = label as GridCell;
                                // Unbound cells are skipped. A bound cell gets the locale unit for
                                // its UOM type under the given measurement system, and its text is
                                // converted from the value's stored unit into that unit.
                                if (cell.IsBinded)
                                {
                                    string unitId = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measSysID, cell.UOMTypeID);
                                    IPropertyValue propVal = cell.Tag as IPropertyValue;
                                    cell.Text = GraphicsUtilities.ChangeUOM(propVal.GetUOMID(), unitId, propVal.GetPropertyValue(), propVal.GetDataType());
                                    PropertyTable propertyTableObj = cell.PT;
                                    // Every "Bound Properties" entry in the cell's table takes the
                                    // converted text as its default value, walking backwards as in
                                    // OnGridCellMapping.
                                    for (int counter = ((PropertyBag)propertyTableObj).Properties.Count; counter > 0; counter--)
                                    {
                                        PropertySpec property = ((PropertyBag)propertyTableObj).Properties[counter - 1];
                                        if (property.Category == "Bound Properties")
                                        {
                                            property.DefaultValue = cell.Text;
                                        }
                                    }
                                    string unitName = BELLATORModel.ChildModel.GetUOMNameFromID(unitId);
                                    // Stores the new display unit on the cell so later conversions
                                    // start from it.
                                    cell.UIUOMID = unitId;

                                }
                            }
                        }
                        else
                        {
                            // Each label of a non-grid node is cast to BELLATORLabel. Only UOM
                            // labels whose Tag is an LRRUOMType are converted, so labels with
                            // other tags are left alone.
                            foreach (BELLATORLabel labelObj in grp.Labels)
                            {
                                if (labelObj.IsUOM)
                                {
                                    if (labelObj.Tag != null)
                                    {
                                        LRRUOMType bellatorUOM = labelObj.Tag as LRRUOMType;
                                        if (bellatorUOM != null)
                                        {
                                            string unitId = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measSysID, bellatorUOM.UOMTypeID);
                                            GraphicsUtilities.OnUOMChanged(labelObj, unitId);
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }
        }
		#endregion

		#region Setup/Release
		/// <summary>
		/// The run controller's events are suspended while the four handlers are attached, then
		/// resumed. Calling this twice attaches every handler twice, so each run event would be
		/// handled twice.
		/// </summary>
		public void HookUpEvents()
		{
            _app.RunControllerObj.SuspendEvents();
            _app.RunControllerObj.RunStarted += new RunStartedDel(RunControllerObj_RunStarted);
            _app.RunControllerObj.RunCompleted += new EventHandler(RunControllerObj_RunCompleted);
            _app.RunControllerObj.RunStopped += new EventHandler(RunControllerObj_RunStopped);
            _app.RunControllerObj.RunCycleCompleted += new EventHandler(RunControllerObj_RunCycleCompleted);
            _app.RunControllerObj.ResumeEvents();
		}
		#endregion


        // Sets the custom format of the symbol
        public void SetCustomFormatCalled()
        {
            // Exceptions are caught and logged under the same "MapProperties :" prefix as
            // OnMapProperties.
            try
            {
                Canvas canvas = ActiveManager.CanvasObj;

                // As in OnMapProperties, only the first selected node is used and it has to be a
                // Group.
                Group targetSymbol = canvas.Controller.SelectionList.First as Group;
                if (targetSymbol == null)
                    return;
                ISymbolPropertiesMapping symbolPropertiesMap;
                if (targetSymbol.GetType().Name == "Aggregates")
                    symbolPropertiesMap = new AggregatesMapping();
                else
                    symbolPropertiesMap = new SiteComponentMapping();
                if (targetSymbol.GetPropertyContainerByName("PlantItem") != null)
                {
                    string siteItemId = GraphicsUtilities.GetSiteItemIdForSymbol(targetSymbol);
                    // The dialog's choices come from the mapping source's data for the symbol's
                    // site item ID.
                    CustomCollection dataSource = symbolPropertiesMap.GetDataSource(siteItemId);
                    ConditionalFormattingDialog dialog = new ConditionalFormattingDialog(symbolPropertiesMap, dataSource);
                    if (dialog.ShowDialog(_app.MainFrame) == DialogResult.OK)
                    {
                        // Changes apply only when the dialog returns a property value and the
                        // symbol option is set; otherwise an OK result changes nothing.
                        if ((dialog.SelectedPropertyValue != null) && dialog.IsSymbolSelected)
                        {
                            // A non-blank "CustomFormatID" identifies the earlier format value,
                            // whose binding is removed before the new one is added. The lookup
                            // uses aggregate property values for an exact Aggregates type and site
                            // component property values for anything else.
                            string customFormatId = targetSymbol.GetPropertyContainerByName("CustomFormatID") as string;
                            if ((customFormatId != null) && (customFormatId.Trim() != ""))
                            {
                                IPropertyValue prevPropertyValue;
                                if (targetSymbol.GetType() == typeof(Aggregates))
                                {
                                    prevPropertyValue = BELLATORModel.AggregatePropertyValuesObj.FindAggregatePropertyValueByID(customFormatId);
                                }
                                else
                                {
                                    prevPropertyValue = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(customFormatId);
                                }
                                ActiveManager.BELLATORBindingManagerObj.RemoveBinding(prevPropertyValue, "PropertyValue", targetSymbol);
                            }
                            string propId = dialog.SelectedPropertyValue.GetPropertyID();
                            string modeId = dialog.SelectedPropertyValue.GetModeID();
                            // The symbol's outline takes the foreground colour of the chosen value
                            // at once; the binding below then ties the value's PropertyValue to
                            // the symbol's "ID" member.
                            targetSymbol.LineStyle.LineColor = dialog.SelectedPropertyValue.GetForeColor();
                            ActiveManager.BELLATORBindingManagerObj.AddBinding(dialog.SelectedPropertyValue, "PropertyValue", targetSymbol, "ID");
                        }
                    }
                }
                else
                {
                    MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_NODETAILS", "SID_LABEL",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }
            catch (Exception ex)
            {
                Logger.LogMessage(typeof(GraphicsManagers), "MapProperties :" + ex.Message, Logger.Level.ERROR);
            }
        }

        public void SetCustomFormatGridCellCalled()
        {
            try
            {
                Canvas canvas = ActiveManager.CanvasObj;

                // Requires the first selected node to be a Symbol; anything else returns with
                // nothing changed.
                Symbol targetSymbol = canvas.Controller.SelectionList.First as Symbol;
                if (targetSymbol == null)
                    return;
                ISymbolPropertiesMapping symbolPropertiesMap;
                if (targetSymbol.GetType().Name == "Aggregates")
                    symbolPropertiesMap = new AggregatesMapping();
                else
                    symbolPropertiesMap = new SiteComponentMapping();
            }
            catch (Exception ex)
            {
                Logger.LogMessage(typeof(GraphicsManagers), "MapProperties :" + ex.Message, Logger.Level.ERROR);
            }
        }
    }
}
