namespace Valnoria.LightRidge.Runcontrol
{
	using System;
	using System.Collections;
	using Valnoria.BusinessObjects;
	using System.ComponentModel;
	using System.Runtime.InteropServices;

	public class RunOptions
	{
		private RunControlSets _runControlSets;
		/// <summary>
		/// Starts at -1, before any set is chosen. Nothing here checks it against the number of
		/// sets.
		/// </summary>
		private int _selectedRunControlIndex = -1;

		public RunOptions()
		{
			_runControlSets = new RunControlSets();
		}

		public RunControlSets RunControlSetsObj 
		{
			get {return _runControlSets;}
			set {_runControlSets = value;}
		}

		public int SelectedRunControlIndex
		{
			get{return _selectedRunControlIndex;}
			set{_selectedRunControlIndex=value;}
		}
	}

	public class RunControlSets : CollectionBase, IBindingList
	{
		/// <summary>
		/// Defaults to 0 and is separate from RunOptions.SelectedRunControlIndex, which starts at
		/// -1.
		/// </summary>
		int _selectedIndex;

		/// <summary>
		/// Occurs when the list changes or an item in the list changes.
		/// </summary>
		event ListChangedEventHandler onListChanged;
		ListChangedEventArgs resetEvent = new ListChangedEventArgs(ListChangedType.Reset, -1);

		public RunControlSets() : base()
		{
		}

		public int SelectedIndex
		{
			get{return _selectedIndex;}
			set{_selectedIndex = value;}
		}


		/// <summary>
		/// Gets the element at a specified index in a typed list.
		/// </summary>
		public RunControlSet this[int index] 
		{
			// The cast throws InvalidCastException if something other than a RunControlSet was
			// stored through the untyped IList.
			get {return (RunControlSet)this.List[index];}
			set {this.List[index]=value;}
		}

		/// <summary>
		/// Adds a new object to the typed list.
		/// </summary>
		/// <param name="value">
		/// An RunControlSet to add to the typed list.
		/// </param>
		public int Add(RunControlSet value) 
		{
			return this.List.Add(value);
		}

		/// <summary>
		/// Provides a strongly typed version of IBindingList.AddNew.  It
		/// adds an item to the end of the <see cref="RunControlSets"/>.
		/// </summary>
		/// <returns>
		/// An object of type <see cref="RunControlSet"/> that is represents the
		/// new item.
		/// </returns>
		public RunControlSet AddNew()
		{
			// Goes through the explicit interface method so that both entry points append the same
			// way.
			return (RunControlSet) ((IBindingList) this).AddNew();
		}

		/// <summary>
		/// Removes the specified object from the typed list.
		/// </summary>
		/// <param name="value">
		/// The RunControlSet to remove.
		/// </param>
		public void Remove(RunControlSet value) 
		{
			// CollectionBase throws ArgumentException when the value is not in the list.
			this.List.Remove(value);
		}

		/// <summary>
		/// Called when the list changes or an item in the list changes.
		/// </summary>
		/// <param name="ev">
		/// A <see cref="ListChangedEventArgs"/> that contains the event data.
		/// </param>
		protected virtual void OnListChanged(ListChangedEventArgs ev)
		{
			if (onListChanged != null) onListChanged(this, ev);
		}

		// Overrides of CollectionBase methods

		/// <summary>
		/// Raises CollectionBase.Clear.
		/// </summary>
		protected override void OnClear()
		{
		}

		/// <summary>
		/// Raises CollectionBase.OnClearComplete.
		/// </summary>
		protected override void OnClearComplete()
		{
		}

		/// <summary>
		/// Raises CollectionBase.OnInsertComplete.
		/// </summary>
		/// <param name="index">
		/// The index at which to insert value.
		/// </param>
		/// <param name="value">
		/// The new value of the element at index.
		/// </param>
		protected override void OnInsertComplete(int index, object value) 
		{
		}

		/// <summary>
		/// Raises CollectionBase.OnRemoveComplete.
		/// </summary>
		/// <param name="index">
		/// The index of the element being removed.
		/// </param>
		/// <param name="value">
		/// The value of the element being removed.
		/// </param>
		protected override void OnRemoveComplete(int index, object value) 
		{
		}

		/// <summary>
		/// Raises CollectionBase.OnSetComplete.
		/// </summary>
		/// <param name="index">
		/// The index of the element whose value is being set.
		/// </param>
		/// <param name="oldValue">
		/// The old value of the element being set.
		/// </param>
		/// <param name="newValue">
		/// The new value of the element being set.
		/// </param>
		protected override void OnSetComplete(int index, object oldValue, object newValue) 
		{
			// The comparison is by reference. Assigning the same instance back raises nothing.
			if (oldValue != newValue)
			{
				OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
			}
		}

		/// <summary>
		/// Handles a change in the properties of one of the <see cref="RunControlSet"/>
		/// objects within the collection.
		/// </summary>
		/// <param name="runControlSet">
		/// The <see cref="RunControlSet"/> that has changed.
		/// </param>
		internal void DBInfoChanged(RunControlSet runControlSet) 
		{
			// IndexOf uses reference equality here, so a set that is not in the list yields -1,
			// and that index is passed on unchanged.
			int index = List.IndexOf(runControlSet);
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
		}

		// IBindingList Members

		bool IBindingList.AllowEdit 
		{
			// Reported as fixed values. Binders read these to decide whether to offer edit, add
			// and remove.
			get {return true;}
		}

		bool IBindingList.AllowNew 
		{
			get {return true;}
		}

		bool IBindingList.AllowRemove 
		{
			get {return true;}
		}

		/// <summary>
		/// Gets a value indicating whether the collection items supports
		/// change notification.
		/// </summary>
		/// <remarks>
		/// The collection items supports change notification.
		/// </remarks>
		bool IBindingList.SupportsChangeNotification 
		{
			get {return true;}
		}

		/// <summary>
		/// Gets a value indicating whether the collection supports searching.
		/// </summary>
		/// <remarks>
		/// This collection does not support searching: Find throws
		/// NotSupportedException.
		/// </remarks>
		bool IBindingList.SupportsSearching 
		{
			get {return false;}
		}

		/// <summary>
		/// Gets a value indicating whether the collection supports sorting.
		/// </summary>
		/// <remarks>
		/// This collection cannot be sorted (this refers to the ability to
		/// call ApplySort, not to whether the current collection is sorted):
		/// The sorting interface itself is supported, but sorting is
		/// not actually implemented.
		/// </remarks>
		bool IBindingList.SupportsSorting 
		{
			// With this false, binders normally avoid the sort members below, which all throw
			// NotSupportedException.
			get {return false;}
		}

		/// <summary>
		/// Occurs when the list changes or an item in the list changes.
		/// </summary>
		/// <hideinheritanceliststable />
		public event ListChangedEventHandler ListChanged 
		{
			// The accessors wrap the private field so handlers are held per instance. Invoking
			// them is left to OnListChanged.
			add {onListChanged+= value;}
			remove {onListChanged-= value;}
		}

		/// <summary>
		/// See <see cref="RunControlSets.AddNew"/>.
		/// </summary>
		object IBindingList.AddNew()
		{
			// The new set is built with its default constructor, so its sub-objects are already in
			// place when a binder receives it.
			RunControlSet runControlSet = new RunControlSet();
			List.Add(runControlSet);
			return runControlSet;
		}

		/// <summary>
		/// Gets a value indicating whether the collection is sorted.
		/// </summary>
		/// <remarks>
		/// This collection cannot be sorted, so this method throws an exception.
		/// </remarks>
		/// <exception cref="NotSupportedException">
		/// This property cannot be retrieved.
		/// </exception>
		bool IBindingList.IsSorted 
		{
			get {throw new NotSupportedException();}
		}

		/// <summary>
		/// This property cannot be retrieved.
		/// </summary>
		/// <remarks>
		/// This collection cannot be sorted, so this method throws an exception.
		/// </remarks>
		/// <exception cref="NotSupportedException">
		/// This property cannot be retrieved.
		/// </exception>
		ListSortDirection IBindingList.SortDirection 
		{
			get {throw new NotSupportedException();}
		}

		/// <summary>
		/// This property cannot be retrieved.
		/// </summary>
		/// <remarks>
		/// This collection cannot be sorted, so this method throws an exception.
		/// </remarks>
		/// <exception cref="NotSupportedException">
		/// This property cannot be retrieved.
		/// </exception>
		PropertyDescriptor IBindingList.SortProperty 
		{
			get {throw new NotSupportedException();}
		}

		/// <summary>
		/// Not supported by this collection.
		/// </summary>
		void IBindingList.AddIndex(PropertyDescriptor property) 
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Not supported by this collection.
		/// </summary>
		void IBindingList.ApplySort(PropertyDescriptor property , ListSortDirection direction) 
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Not supported by this collection.
		/// </summary>
		int IBindingList.Find(PropertyDescriptor property , object key) 
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Not supported by this collection.
		/// </summary>
		void IBindingList.RemoveIndex(PropertyDescriptor property) 
		{
			throw new NotSupportedException();
		}
        
		/// <summary>
		/// Not supported by this collection.
		/// </summary>
		void IBindingList.RemoveSort() 
		{
			throw new NotSupportedException();
		}
	}

	
	/// <summary>
	/// AutoDual makes this class's member layout part of its COM interface, so early-bound COM
	/// clients may break if members are reordered, added or removed. The Guid identifies the class
	/// to COM and must stay fixed once the class is registered.
	/// </summary>
	[Serializable(), ClassInterface(ClassInterfaceType.AutoDual)]
	[ Guid("6d07251b-ee7c-4565-889d-3f99171c2c52") ]
	public class RunControlSet
	{		
		private bool _ifRunTuningTool;
		private bool _leastSquareMode;
		private bool _rebuildWaterModel;

		/// <summary>
		/// String settings start empty rather than null, so callers can compare them without null
		/// checks.
		/// </summary>
		private string _setName = "";
		private string _setDescription = "";
		private string _dataSourceType = "";
		private string _offlineDBSelection = "";
		/// <summary>
		/// Untyped list. The types of its elements are not checked here.
		/// </summary>
		private ArrayList _selectedModes = new ArrayList();

		private int _saveTrackingFileEveryXthRun = 1;
		private int _cyclesPerDataSet = 1;
		private int _numberOfPasses = 7;

		private bool _saveDataSets;
		private bool _saveToOfflineHistorian;
		private bool _backFillDatasets;

		public event EventHandler SetNameChanged;
		public event EventHandler DataSourceTypeChanged;
		public event EventHandler OffLineDBSelectionChanged;

	
		private RunSettings _runSettings;
		private RunSchedules _runSchedules;
		private DataWindow _dataWindow;
		private TimeSeries _timeSeries;
		private AutoRuns _autoRuns;

		/// <summary>
		/// Kept apart from AutoRunsObj.AutoRun, and the two are never synchronised here.
		/// </summary>
		private bool _autoRun;
		private bool _recordValues;

		/// <summary>
		/// Every sub-object starts non-null. The property setters below accept null, so callers
		/// that replace them take on that precondition.
		/// </summary>
		public RunControlSet()
		{
			_timeSeries = new TimeSeries();
			_dataWindow = new DataWindow();
			_runSchedules = new RunSchedules();
			_runSettings = new RunSettings();
            _autoRuns = new AutoRuns();
		}

		public string SetName
		{
			get{return _setName;}
			set{_setName = value;}
		}

		public string SetDescription
		{
			get{return _setDescription;}
			set{_setDescription = value;}
		}

		public bool SaveDataSets
		{
			get{return _saveDataSets;}
			set{_saveDataSets = value;}
		}

		public bool SaveToOfflineHistorian
		{
			get{return _saveToOfflineHistorian;}
			set{_saveToOfflineHistorian = value;}
		}

		public bool BackFillDatasets
		{
			get{return _backFillDatasets;}
			set{_backFillDatasets = value;}
		}
		public bool AutoRun
		{
			get{return _autoRun;}
			set{_autoRun = value;}
		}

		public bool RecordValues
		{
			get{return _recordValues;}
			set{_recordValues = value;}
		}

		public string DataSourceType
		{
			get{return _dataSourceType;}
			set{_dataSourceType = value;}
		}

		public string OffLineDBSelection
		{
			get{return _offlineDBSelection;}
			set{_offlineDBSelection = value;}
		}
		
		public RunSettings RunSettingsObj 
		{
			get {return _runSettings;}
			set {_runSettings = value;}
		}

		public RunSchedules RunSchedulesObj 
		{
			get {return _runSchedules;}
			set {_runSchedules = value;}
		}

		public DataWindow DataWindowObj 
		{
			get {return _dataWindow;}
			set {_dataWindow = value;}
		}

		public TimeSeries TimeSeriesObj 
		{
			get {return _timeSeries;}
			set {_timeSeries = value;}
		}

		public AutoRuns AutoRunsObj 
		{
			get {return _autoRuns;}
			set {_autoRuns = value;}
		}

		public ArrayList SelectedModes
		{
			get{return _selectedModes;}
			set{_selectedModes = value;}
		}
		
		public bool RebuildWaterModel
		{
			get{return _rebuildWaterModel;}
			set{_rebuildWaterModel=value;}
		}
		
		public bool LeastSqureMode
		{
			get{return _leastSquareMode;}
			set{_leastSquareMode = value;}
		}
		
		public int NumberOfPasses
		{
			get{return _numberOfPasses;}
			set{_numberOfPasses = value;}
		}
		
		public int CyclesPerDataSet
		{
			get{return _cyclesPerDataSet;}
			set{_cyclesPerDataSet=value;}
		}

		public int SaveTrackingFileEveryXthRun
		{
			get{return _saveTrackingFileEveryXthRun;}
			set{_saveTrackingFileEveryXthRun = value;}
		}


	
		public bool IfRunTuningTool
		{
			get{return _ifRunTuningTool;}
			set{_ifRunTuningTool = value;}
		}

		/// <summary>
		/// Unit matching is exact and case-sensitive ("Hr"/"Hrs", "Min", "Sec", "Day"/"Days", as the
		/// run control panel's unit lists name them). Any other text, including an empty string,
		/// gives a zero span. The three-argument constructors normalise overflow, for example "Hrs"
		/// with 30 gives 1.06:00:00 and "Min" with 90 gives 01:30:00. Negative sizes give negative
		/// spans. Very large sizes in "Hrs" or "Days" exceed the TimeSpan range and throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		TimeSpan GetTimeSpan(string Units, int size)
		{
			TimeSpan timeSpan = new TimeSpan(0,0,0);
			switch (Units)
			{
				case "Hrs":
				case "Hr":
					timeSpan = new TimeSpan(size,0,0);
					break;
				case "Min":
					timeSpan = new TimeSpan(0,size,0);
					break;
				case "Sec":
					timeSpan = new TimeSpan(0,0,size);
					break;
				case "Days":
				case "Day":
					timeSpan = new TimeSpan(size,0,0,0);
					break;
			}
			return timeSpan;
		}

		public TimeSpan GetDataWindowSpan()
		{
			// DataWindowObj must not be null, as its setter allows. Otherwise this throws
			// NullReferenceException.
			return GetTimeSpan(DataWindowObj.DataWindowUnits,DataWindowObj.DataWindowSize);
		}

		public TimeSpan GetLagSpan()
		{
			// RunSettingsObj must not be null.
			return GetTimeSpan(RunSettingsObj.LagTimeUnits,RunSettingsObj.LagTime);
		}

		public TimeSpan GetTimeIncrementSpan()
		{
			// RunSchedulesObj must not be null.
			return GetTimeSpan(RunSchedulesObj.TimeIncrementUnits,RunSchedulesObj.TimeIncrement);
		}

	}

	//RunSettings
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ Guid("9c8c9b9d-4dc2-4621-897d-5a3e2e7c03a1") ]
	public class RunSettings
	{		
		
		bool _isCurrent;
		bool _isHistorical;
		bool _forwardLooking;
		
		private int _lagTime;
		private string _lagTimeUnits = "";

		public RunSettings()
		{
		}
		
		/// <summary>
		/// IsCurrent, IsHistorical and ForwardLooking act as a group where at most one is true.
		/// Setting one to true clears the other two. Setting one to false changes nothing else, so
		/// all three can be false.
		/// </summary>
		public bool IsCurrent
		{
			get {return _isCurrent;}
			set 
			{
				_isCurrent=value;
				if(_isCurrent)
				{
					_isHistorical = false;
					_forwardLooking = false;
				}
			}
		}
		
		public bool IsHistorical
		{
			get {return _isHistorical;}
			set 
			{
				_isHistorical=value;
				if(_isHistorical)
				{
					_isCurrent = false;
					_forwardLooking = false;
				}
			}
		}

		public bool ForwardLooking
		{
			get {return _forwardLooking;}
			set 
			{
				_forwardLooking=value;
				if(_forwardLooking)
				{
					_isCurrent=false;
					_isHistorical=false;
				}
			}
		}
		
		public int LagTime
		{
			get{return _lagTime;}
			set{_lagTime = value;}
		}

		public string LagTimeUnits
		{
			get{return _lagTimeUnits;}
			set{_lagTimeUnits = value;}
		}

	}

	[ Guid("4a9766e1-10be-491f-8ca8-fa42684db349") ]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class RunSchedules
	{
		private bool _singleRun;
		private bool _multipleRuns;
		private bool _timeIncrementFlag;
		private int _timeIncrement;
		private string _timeIncrementUnits = "";
		
		private bool _sequentialDataSetFlag;
		private bool _randomDatasetsFlag;
		private bool _pauseBetweenRuns;
		private string _pauseTime = "";
		private string _pauseUnits = "";
		private bool _tandomRuns;
		private string _tandomOffsetTime = "";
		private string _tandomOffSetUnits = "";

		public RunSchedules()
		{
		}

		/// <summary>
		/// SingleRun and MultipleRuns are independent. Neither setter touches the other.
		/// </summary>
		public bool SingleRun
		{
			get{return _singleRun;}
			set{_singleRun = value;}
		}

		public bool MultipleRuns
		{
			get{return _multipleRuns;}
			set{_multipleRuns = value;}
		}

		/// <summary>
		/// TimeIncrementFlag, SequentialDataSetFlag and RandomDataSetFlag are kept mutually
		/// exclusive in the same way. Only a true value clears the others.
		/// </summary>
		public bool TimeIncrementFlag
		{
			get{return _timeIncrementFlag;}
			set 
			{
				_timeIncrementFlag = value;
				if(_timeIncrementFlag)
				{
					_randomDatasetsFlag=false;
					_sequentialDataSetFlag=false;
				}
			}
		}

		public int TimeIncrement
		{
			get{return _timeIncrement;}
			set{_timeIncrement = value;}
		}

		public string TimeIncrementUnits
		{
			get{return _timeIncrementUnits;}
			set{_timeIncrementUnits = value;}
		}

		public bool SequentialDataSetFlag
		{
			get{return _sequentialDataSetFlag;}
			set 
			{
				_sequentialDataSetFlag = value;
				if(_sequentialDataSetFlag)
				{
					_randomDatasetsFlag=false;
					_timeIncrementFlag=false;
				}
			}
		}

		public bool RandomDataSetFlag
		{
			get{return _randomDatasetsFlag;}
			set 
			{
				_randomDatasetsFlag = value;
				if(_randomDatasetsFlag)
				{
					_sequentialDataSetFlag = false;
					_timeIncrementFlag=false;
				}
			}
		}

		public bool PauseBetweenRuns
		{
			get{return _pauseBetweenRuns;}
			set{_pauseBetweenRuns = value;}
		}

		public string PauseTime
		{
			get{return _pauseTime;}
			set{_pauseTime = value;}
		}

		public string PauseUnits
		{
			get{return _pauseUnits;}
			set{_pauseUnits = value;}
		}

		public bool TandomRuns
		{
			get{return _tandomRuns;}
			set{_tandomRuns = value;}
		}

		public string TandomOffsetTime
		{
			get{return _tandomOffsetTime;}
			set{_tandomOffsetTime = value;}
		}

		public string TandomOffsetUnits
		{
			get{return _tandomOffSetUnits;}
			set{_tandomOffSetUnits = value;}
		}

	}

	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ Guid("c804c0b7-1310-4a9c-a905-b09aca723e4f") ]
	public class DataWindow
	{
		private DateTime _startTime = new DateTime(2000,01,01);
		private DateTime _endTime = new DateTime(2000,01,01);
		private int _dataWindowSize;
		private string _dataWindowUnits = "";
		/// <summary>
		/// These strings stay null until StartTime or EndTime is assigned, even though the DateTime
		/// fields already hold their defaults.
		/// </summary>
		private string _startTimeValue;
		private string _endTimeValue;
		public event EventHandler StartTimeValueChanged;
		public event EventHandler EndTimeValueChanged;

		public DataWindow()
		{
		}

		/// <summary>
		/// Setting StartTime also rewrites StartTimeValue, which raises StartTimeValueChanged.
		/// Setting StartTimeValue directly does not update StartTime.
		/// </summary>
		public DateTime StartTime
		{
			get{return _startTime;}
			set
			{
				_startTime= value;
				StartTimeValue = (string)
					SymConverter.Convert(typeof(DateTime), _startTime, typeof(string));}
		}

		/// <summary>
		/// Same coupling as StartTime: this also sets EndTimeValue and raises EndTimeValueChanged.
		/// </summary>
		public DateTime EndTime
		{
			get{return _endTime;}
			set
			{
				_endTime = value;
				EndTimeValue = (string)
						SymConverter.Convert(typeof(DateTime), _endTime, typeof(string));}
		}

		public int DataWindowSize
		{
			get{return _dataWindowSize;}
			set{_dataWindowSize = value;}
		}

		public string DataWindowUnits
		{
			get{return _dataWindowUnits;}
			set{_dataWindowUnits = value;}
		}

		public string StartTimeValue
		{
			get{return _startTimeValue;}
			set
			{
				_startTimeValue = value;
				// Handlers run synchronously inside the setter, after the new value is stored.
				if(StartTimeValueChanged!=null)
					StartTimeValueChanged(this, new EventArgs());
			}
		}

		public string EndTimeValue
		{
			get{return _endTimeValue;}
			set
			{
				_endTimeValue = value;
				if(EndTimeValueChanged!=null)
					EndTimeValueChanged(this, new EventArgs());
			}
		}
	}

	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ Guid("bac4b3be-1dc1-4927-a629-2b2f98d9e600") ]
	public class TimeSeries
	{
		/// <summary>
		/// Each field reads the clock separately, so EndTime may be a few ticks later than
		/// StartTime. Both are local time, captured when the object is constructed.
		/// </summary>
		private DateTime _startTime = DateTime.Now;
		private DateTime _endTime = DateTime.Now;

		public TimeSeries()
		{
		}

		public DateTime StartTime
		{
			get{return _startTime;}
			set{_startTime = value;}
		}

		public DateTime EndTime
		{
			get{return _endTime;}
			set{_endTime = value;}
		}
	}


	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ Guid("fde274f6-7cd1-4538-af1d-6f427b80b0c7") ]
	public class AutoRuns
	{
		/// <summary>
		/// Captured at construction in local time, one clock read per field.
		/// </summary>
		private DateTime _startTime = DateTime.Now;
		private DateTime _endTime = DateTime.Now;

		/// <summary>
		/// This flag is separate from RunControlSet.AutoRun. Neither one updates the other.
		/// </summary>
		private bool _autoRun;

		public AutoRuns()
		{
		}

		public DateTime StartTime
		{
			get{return _startTime;}
			set{_startTime = value;}
		}

		public DateTime EndTime
		{
			get{return _endTime;}
			set{_endTime = value;}
		}

		public bool AutoRun
		{
			get{return _autoRun;}
			set{_autoRun = value;}
		}

	}

}
