/*
 * Holds tolerance settings as plain text: four overall tolerances, two data-quality settings, and
 * two groups of ten per-category values, deviation flags and balanced quantity indicators. Every
 * member is a string with a pass-through property, so no value is parsed, range-checked or related
 * to another here. Whatever reads these settings must convert the text and deal with empty or
 * malformed values itself. The class is marked Serializable, so its field values can be written
 * out and read back.
 */
using System;
using System.Drawing.Design;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using System.Windows.Forms;


namespace Valnoria.LightRidge.Options.FlagTolerance
{
	/// <summary>
	/// Summary description for FlagToleranceSet.
	/// </summary>
	[Serializable()]
	public class FlagToleranceSet
	{
		#region private members
		/// <summary>
		/// Every field starts as an empty string, so a new set returns "" rather than null until a
		/// caller stores null. Because the class is Serializable, binary serialization records
		/// these private field names, and renaming one changes the stored form.
		/// </summary>
		private string _targetDeviation="";
		private string _balanceQuantity="";
		private string _dataQuantity="";
		private string _costTolerance="";
		
		/// <summary>
		/// Data-quality settings, held as text like the rest of the fields.
		/// </summary>
		private string _defaultToleranceFactor ="";
		private string _dataQuery="";
		
		/// <summary>
		/// The ten DevFlg fields and the ten BalQty fields cover the same ten categories in the
		/// same order, from Production to Temperature.
		/// </summary>
		private string _devFlgProduction="";
		private string _devFlgLoss="";
		private string _devFlgConsumer="";
		private string _devFlgLetdown="";
		private string _devFlgMassBalance="";
		private string _devFlgEnergyBalance="";
		private string _devFlgOverall="";
		private string _devFlgPower="";
		private string _devFlgPressure="";
		private string _devFlgTemperature="";
		
		private string _balQtyProduction="";
		private string _balQtyLoss="";
		private string _balQtyConsumer="";
		private string _balQtyLetdown="";
		private string _balQtyMassBalance="";
		private string _balQtyEnergyBalance="";
		private string _balQtyOverall="";
		private string _balQtyPower="";
		private string _balQtyPressure="";
		private string _balQtyTemperature="";
		#endregion

		#region Public properties
		/// <summary>
		/// Each property in this class returns its field and stores the value exactly as given.
		/// None of them trims, parses or raises a change event.
		/// </summary>
		public string TargetDeviation
		{
			get{return _targetDeviation;}
			set{_targetDeviation =value;}
		}
		public string BalanceQuantity
		{
			get{return _balanceQuantity;}
			set{_balanceQuantity =value;}
		}
		public string DataQuantity
		{
			get{return _dataQuantity;}
			set{_dataQuantity =value;}
		}
		public string CostTolerance
		{
			get{return _costTolerance;}
			set{_costTolerance =value;}
		}
		//**********************************************
		//Data Quality Properties
		public string DefaultToleranceFactor
		{
			get{return _defaultToleranceFactor;}
			set{_defaultToleranceFactor=value;}
		}
		public string DataQuery
		{
			get{return _dataQuery;}
			set{_dataQuery =value;}
		}

		#region Observed Deviation Flags values
		/// <summary>
		/// One deviation flag value per category. Setting any of them leaves TargetDeviation and
		/// the other groups unchanged.
		/// </summary>
		public string DevFlgProduction
		{
			get{return _devFlgProduction;}
			set{_devFlgProduction=value;}
		}
		public string DevFlgLoss
		{
			get{return _devFlgLoss;}
			set{_devFlgLoss=value;}
		}
		public string DevFlgConsumer
		{
			get{return _devFlgConsumer;}
			set{_devFlgConsumer=value;}
		}
		public string DevFlgLetdown
		{
			get{return _devFlgLetdown;}
			set{_devFlgLetdown=value;}
		}
		public string DevFlgMassBalance
		{
			get{return _devFlgMassBalance;}
			set{_devFlgMassBalance=value;}
		}
		public string DevFlgEnergyBalance
		{
			get{return _devFlgEnergyBalance;}
			set{_devFlgEnergyBalance=value;}
		}
		public string DevFlgOverall
		{
			get{return _devFlgOverall;}
			set{_devFlgOverall=value;}
		}
		public string DevFlgPower
		{
			get{return _devFlgPower;}
			set{_devFlgPower=value;}
		}
		public string DevFlgPressure
		{
			get{return _devFlgPressure;}
			set{_devFlgPressure=value;}
		}
		public string DevFlgTemperature
		{
			get{return _devFlgTemperature;}
			set{_devFlgTemperature=value;}
		}
		#endregion
		
		#region Balanced Quantity Indicator values
		/// <summary>
		/// One balanced quantity value per category, matching the DevFlg categories one for one;
		/// these values are independent of BalanceQuantity.
		/// </summary>
		public string BalQtyProduction
		{
			get{return _balQtyProduction;}
			set{_balQtyProduction=value;}
		}
		public string BalQtyLoss
		{
			get{return _balQtyLoss;}
			set{_balQtyLoss=value;}
		}
		public string BalQtyConsumer
		{
			get{return _balQtyConsumer;}
			set{_balQtyConsumer=value;}
		}
		public string BalQtyLetdown
		{
			get{return _balQtyLetdown;}
			set{_balQtyLetdown=value;}
		}
		public string BalQtyMassBalance
		{
			get{return _balQtyMassBalance;}
			set{_balQtyMassBalance=value;}
		}
		public string BalQtyEnergyBalance
		{
			get{return _balQtyEnergyBalance;}
			set{_balQtyEnergyBalance=value;}
		}
		public string BalQtyOverall
		{
			get{return _balQtyOverall;}
			set{_balQtyOverall=value;}
		}
		public string BalQtyPower
		{
			get{return _balQtyPower;}
			set{_balQtyPower=value;}
		}
		public string BalQtyPressure
		{
			get{return _balQtyPressure;}
			set{_balQtyPressure=value;}
		}
		public string BalQtyTemperature
		{
			get{return _balQtyTemperature;}
			set{_balQtyTemperature=value;}
		}
		#endregion
		#endregion
	}
}
