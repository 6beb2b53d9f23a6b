/*
 * Maps values on a 0..maxx scale to and from a split axis of the same length, where the lowest
 * 100/111 of the range, the next 10/111 and the top 1/111 each take one third of the axis;
 * Split2DToValue undoes ValueToSplit2D piece by piece.
 */
using System;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
	{
	public class SplitScaleAxis
		{
		public SplitScaleAxis()
			{
			}


		public static double ValueToSplit2D(double x,double maxx)
			{
			try
				{
				double d1,d2,d3,d4,d6;
				d1=(maxx/3);
				d2=maxx/111;
				d6=d2*10;
				d3=d6*10;
				d4=d3+d6;
				
				if(x<=d3)
					{
					return ((x*111)/300);
					}
				else if(x<=d4)
					{
					// With maxx 111, x 105 falls in the middle band and maps to 5*111/30+37 =
					// 55.5.
					return (((x-d3)*111)/30 +d1);
					}
				else 
					{
					return (((x-(d3+d6))*111)/3 + ((double)2)*d1);
					}

				}
			catch(Exception e)
				{
				return (0);
				}
			}
		

		public static double Split2DToValue(double x,double maxx)
			{
			try
				{
				double d1,d2,d3,d6;
				d1=(maxx/3);
				d2=maxx/111;
				d6=d2*10;
				d3=d6*10;
				
				if(x<=d1)
					{
						return ((x*300)/111);
					}
				else if(x<=(d1*2))
					{
						return (((x-d1)*30)/111 +d3);
					}
				else 
					{
						return (((x-(((double)2)*d1))*3)/111 + d3 + d6);
					}

				}
			catch(Exception e)
				{
					return (0);
				}
			}
	}
		
	}
