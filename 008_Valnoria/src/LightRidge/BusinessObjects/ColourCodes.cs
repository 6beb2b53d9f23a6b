/*
 * Turns a set of ErrorCode flags into display colours and a border thickness. SetColor tests each
 * flag in a fixed order against the active colour scheme read from
 * PropertyValueValidator.ClScheme, and each later matching block overwrites what earlier ones set,
 * so the deviation flags have the final say on back colours. GetColorObject instead matches the
 * whole code exactly and fills a new ColourCodesContainer, leaving this object's properties
 * unchanged. The properties hold whatever the last SetColor call left.
 */
using System;
using System.Drawing;
using Valnoria.LightRidge;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.ColorSchemes;

namespace Valnoria.LightRidge.BusinessObjects
{
	public class ColourCodes
	{
		/// <summary>
		/// These defaults stay in place for any value that no SetColor branch touches, so callers
		/// create a fresh instance per code to avoid carrying over results from an earlier call.
		/// </summary>
		private Color _backColor = Color.White;
		private Color _foreColor = Color.Black;
		private Color _borderColor = Color.Black;
		private Color _grphxBGColor = Color.White;

		/// <summary>
		/// Only the BAD combinations raise this to 2, and SetColor never lowers it again, so a
		/// reused instance keeps a thickness of 2 once it has been set.
		/// </summary>
		private int _borderThickness = 1;

		public ColourCodes()
		{
		}

		/// <summary>
		/// Applies every matching block in turn, with no else between them, so one code can set
		/// trust colours, a border and a deviation back colour together.
		/// </summary>
		public void SetColor(ErrorCode errorCode)
		{
			ColorScheme colorScheme = PropertyValueValidator.ClScheme;
			
			// Each test needs every bit of its mask. For example, UNCERTAIN | MEAS_DEVIATION_FLAG
			// first gets the uncertain back and fore colours, then the deviation block replaces
			// both back colours, while the fore colour stays the uncertain one.
			if((errorCode & ErrorCode.UNCERTAIN) == ErrorCode.UNCERTAIN)
			{
				BackColor = colorScheme.Flags.UncertainBackColor;
				GraphicsBackGroundColor = colorScheme.Flags.UncertainBackColor; 	
				ForeColor = colorScheme.Flags.UncertainForeColor;
			}
			
			if((errorCode & ErrorCode.TRUSTED) == ErrorCode.TRUSTED)
			{
				BackColor = colorScheme.Flags.TrustedBackColor;
				GraphicsBackGroundColor = colorScheme.Flags.TrustedBackColor;
				ForeColor = colorScheme.Flags.TrustedForeColor;
			}
			
			if((errorCode & ErrorCode.TEMPTRUSTED) == ErrorCode.TEMPTRUSTED)
			{
				BackColor = colorScheme.Flags.TempTrustedBackColor;	
				GraphicsBackGroundColor = colorScheme.Flags.TempTrustedBackColor;
				ForeColor = colorScheme.Flags.TempTrustedForeColor;
			}
			
			if((errorCode & ErrorCode.USER_SUPPLIED) == ErrorCode.USER_SUPPLIED)
			{
				// Changes only the fore colour, so a user-supplied value keeps whatever back
				// colour a trust flag gave it.
				ForeColor = colorScheme.Flags.UserSuppliedForeColor;				
			}
			
			// Both bits must be set. A code that carries BAD, VERY_HIGH and HIGH passes this test
			// and the next one, and ends with the high-bad border colour.
			if((errorCode & (ErrorCode.BAD | ErrorCode.VERY_HIGH)) == (ErrorCode.BAD | ErrorCode.VERY_HIGH ))
			{
				BorderColor = colorScheme.Flags.VeryHighBadBorderColor;
				BorderThickness = 2;
			}
			
			
			if((errorCode & (ErrorCode.BAD | ErrorCode.HIGH)) == (ErrorCode.BAD | ErrorCode.HIGH ))
			{
				BorderColor = colorScheme.Flags.HighBadBorderColor;
				BorderThickness = 2;
			}
			
			// When all bits of NONE are present, this resets the back, graphics back and fore
			// colours chosen above, but not the border colour or thickness.
			if((errorCode & ErrorCode.NONE) == ErrorCode.NONE )
			{
				BackColor = Color.White;
				GraphicsBackGroundColor = Color.White;
				ForeColor = Color.Black;
			}
			
			// Read-only values get a transparent graphics background while BackColor takes the
			// measurement colour, and the fore colour goes back to black even if USER_SUPPLIED set
			// it.
			if((errorCode & ErrorCode.READ_ONLY) == ErrorCode.READ_ONLY)
			{
				BackColor = colorScheme.Flags.MeasBackColor;
                GraphicsBackGroundColor = Color.Transparent;
				ForeColor = Color.Black;
			}

			// Sets BackColor only; GraphicsBackGroundColor keeps whatever an earlier block gave
			// it.
			if((errorCode & ErrorCode.MEAS_BACK_COLOR) == ErrorCode.MEAS_BACK_COLOR)
			{
				 BackColor =  colorScheme.Flags.MeasBackColor;				 
			}
			
			//settinng the backcolor at last so that it behaves like exclusive colors
			
			if((errorCode & ErrorCode.MEAS_DEVIATION_FLAG) == ErrorCode.MEAS_DEVIATION_FLAG)
			{
				 BackColor = colorScheme.Flags.MeasDeviationFlagBackColor;				 
				 GraphicsBackGroundColor = colorScheme.Flags.MeasDeviationFlagBackColor;
			}

			// If more than one deviation flag is set, the last block tested wins, so the order of
			// preference is other modes, then scenario, then SS, then measurement.
			if((errorCode & ErrorCode.SS_DEVIATION_FLAG) == ErrorCode.SS_DEVIATION_FLAG)
			{
				BackColor = colorScheme.Flags.SSDeviationFlagBackColor;
				GraphicsBackGroundColor = colorScheme.Flags.SSDeviationFlagBackColor;
			}
			
			if((errorCode & ErrorCode.SCEN_DEVIATION_FLAG) == ErrorCode.SCEN_DEVIATION_FLAG)
            {
				BackColor = colorScheme.Flags.ScenDeviationFlagBackColor;
				GraphicsBackGroundColor = colorScheme.Flags.ScenDeviationFlagBackColor;
			}
			
			if((errorCode & ErrorCode.OTHER_MODES_DEVIATION_FLAG) == ErrorCode.OTHER_MODES_DEVIATION_FLAG)
			{
				BackColor = colorScheme.Flags.OtherModesDeviationFlagBackColor;
				GraphicsBackGroundColor = colorScheme.Flags.OtherModesDeviationFlagBackColor;
			}
			
		}

		/// <summary>
		/// Uses exact equality, so a code with any extra bit, such as GOOD | HIGH or BAD | HIGH |
		/// IS_RECORDED, matches no case, and the container comes back as its constructor left it.
		/// </summary>
		public ColourCodesContainer GetColorObject(ErrorCode errorCode)
		{
			ColourCodesContainer dahTagLccColourCodesContainer = new ColourCodesContainer();
			ColorScheme colorScheme = PropertyValueValidator.ClScheme;

			switch(errorCode)
            {
				case (ErrorCode.BAD | ErrorCode.VERY_HIGH):
					dahTagLccColourCodesContainer.BackColor = Color.Transparent;
					dahTagLccColourCodesContainer.ForeColor = colorScheme.Flags.VeryHighBadBorderColor;
					break;

				case ErrorCode.GOOD:				
					dahTagLccColourCodesContainer.BackColor = Color.Transparent;
					dahTagLccColourCodesContainer.ForeColor = colorScheme.Flags.GoodForeColor;
					break;
					
				case (ErrorCode.BAD | ErrorCode.HIGH):
					dahTagLccColourCodesContainer.BackColor = Color.Transparent;
					dahTagLccColourCodesContainer.ForeColor = colorScheme.Flags.HighBadBorderColor;
					break;

				case ErrorCode.BAD:
					dahTagLccColourCodesContainer.BackColor = Color.Transparent;					
					dahTagLccColourCodesContainer.ForeColor = colorScheme.Flags.BadForeColor;
					break;
				
				case ErrorCode.NONE:
					dahTagLccColourCodesContainer.BackColor = Color.Transparent;
					dahTagLccColourCodesContainer.ForeColor = Color.Black;					
					break;
			}
			

			return dahTagLccColourCodesContainer;
		}

		public Color BackColor
		{
			get
			{
				return _backColor;
			}
			set
			{
				_backColor = value;
			}
		}
		
		public Color ForeColor
		{
			get
			{
				return _foreColor;
			}
			set
			{
				_foreColor = value;
			}
		}
		
		public Color BorderColor
		{
			get
			{
				return _borderColor;
			}
			set
			{
				_borderColor = value;
			}
		}
		
		public int BorderThickness
		{
			get
			{
				return _borderThickness;
			}
			set
			{
				_borderThickness = value;
			}
		}		

		/// <summary>
		/// Kept apart from BackColor because READ_ONLY makes it transparent while BackColor takes
		/// the measurement colour.
		/// </summary>
		public Color GraphicsBackGroundColor
		{
			get
			{
				 return _grphxBGColor;
			}
			set
			{
				 _grphxBGColor = value;
			}
		}
	}
}
