/*
 * Holds a Celsius or Fahrenheit display choice, starting at Celsius, and converts stored Celsius
 * values for display and back. The Diff methods scale differences without the 32-degree offset,
 * e.g. 10 °C difference shows as 18 °F.
 */
namespace PelbeDex
{
	public class Units
	{
		protected bool _degC;

		public Units()
		{
			_degC=true;
		}

		public void Toggle()
		{
			if(_degC)
				_degC = false;
			else
				_degC = true;
		}

		public float ToDegF(float TempC)
		{
			return TempC*9F/5F+32;
		}

		public bool IsDegC()
		{
			return _degC;
		}

		public float Format(float TempC)
		{
			if(_degC)return(TempC);

			return (TempC *9F/5F+32);	
		}

		public float DeFormat(float Temp)
		{
			if(_degC)return(Temp);

			return ((Temp-32)/9F*5F);	
		}

		public float FormatDiff(float TempC)
		{
			if(_degC)return(TempC);

			return (TempC *9F/5F);										
		}

		public float DeFormatDiff(float Temp)
		{
			if(_degC)return(Temp);

			return (Temp /9F*5F);		
		}

		public string UnitString()
		{
			if(_degC)
				return("°C");
			
			return("°F");
		}
	}
}
