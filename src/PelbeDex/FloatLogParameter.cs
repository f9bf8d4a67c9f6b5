/*
 * Formats one float tag read from a device as a log cell, and supplies the column name and units
 * for the header rows. The value is read again on each GetValueString call. Readings outside the
 * min/max range become "High" or "Low", or, when _showmax is set, are clamped to the limit.
 * In-range values may be converted through a Units object, with FormatDiff used for differential
 * parameters, and are then formatted with the format string.
 */
using OEM_Info;
using System;
using RalsaRo;

namespace PelbeDex
{
    public class FloatLogParameter : LogParameter
    {
        protected string _format;
        protected GenericModbusDevice _device;
        protected string _tag;
        protected float _minvalue;
        protected float _maxvalue;
        protected bool _showmax;
        protected Units _units;
        protected bool _differential;

        protected string _valuestring;
        protected string _unitsstring;

        public FloatLogParameter(string name, string format, GenericModbusDevice device, string tag, float minvalue, float maxvalue, bool showmax, Units units, bool differential) : base(name)
        {
            _format = format;
            _device = device;
            _tag = tag;
            _minvalue = minvalue;
            _maxvalue = maxvalue;
            _showmax = showmax;
            _units = units;
            // Nulling the string makes GetUnitsString fall back to the Units object.
            _unitsstring = null;
            _differential = differential;

            SetValueString();
        }

        public FloatLogParameter(string name, string format, GenericModbusDevice device, string tag, float minvalue, float maxvalue, bool showmax, string unitsstring, bool differential) : base(name)
        {
            _format = format;
            _device = device;
            _tag = tag;
            _minvalue = minvalue;
            _maxvalue = maxvalue;
            _showmax = showmax;
            _units = null;
            _unitsstring = unitsstring;
            _differential = differential;

            SetValueString();
        }

        public override string GetNameString()
        {
            return _name;
        }

        public override string GetUnitsString()
        {
            // An explicit units string wins over the Units object; with neither, the units cell is
            // empty.
            if (_unitsstring != null)
            {
                return _unitsstring;
            }
            if (_units != null)
            {
                return _units.UnitString();
            }
            return "";
        }

        public override string GetValueString()
        {
            SetValueString();
            return _valuestring;
        }

        /// <summary>
        /// With min 0 and max 100, a reading of 120 gives "High" when _showmax is false, or is
        /// clamped to 100 and formatted when it is true.
        /// </summary>
        protected void SetValueString()
        {
            try
            {
                float val = (float)_device.Get(_tag);
                if (float.IsNaN(val))
                {
                    // Each failure case has its own marker: NaN "-----", ArgumentException "????",
                    // NullReferenceException "----".
                    _valuestring = "-----";
                }
                else if (!_showmax && val > _maxvalue)
                {
                    _valuestring = "High";
                }
                else if (!_showmax && val < _minvalue)
                {
                    _valuestring = "Low";
                }
                else
                {
                    // if limited, saturate at limits
                    if (_showmax && val > _maxvalue)
                    {
                        val = _maxvalue;
                    }
                    else if (_showmax && val < _minvalue)
                    {
                        val = _minvalue;
                    }
                    // convert
                    if (_units != null && !_differential)
                    {
                        val = _units.Format(val);
                    }
                    else if (_units != null && _differential)
                    {
                        val = _units.FormatDiff(val);
                    }
                    // and display as string
                    _valuestring = String.Format(_format, val);
                }
            }
            catch (ArgumentException)
            {
                _valuestring = "????";
            }
            catch (NullReferenceException)
            {
                // This also catches a null device, or a null from Get, since unboxing null to
                // float throws this exception.
                _valuestring = "----";
            }
        }

    }
}
