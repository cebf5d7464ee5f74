/*
 * Describes display units grouped by kind (match, frequency, distance, cable loss), each
 * converting between a stored source value and its display value. ConvertFromSourceUnit maps the
 * stored value onto the unit's scale and ConvertToSourceUnit maps it back. Units compare equal by
 * runtime type, so any two instances of one class are interchangeable. The exception is
 * Nanoseconds, whose conversion depends on DTF parameters and which compares by that parameter
 * object.
 */
using System;

namespace SiteHawkPCTool.Data
{
	public static class Units
	{
		/// <summary>
		/// Base for every unit. Source values are the stored form (reflection coefficient, hertz,
		/// meters, dB), and the two conversions must stay inverses of each other.
		/// </summary>
		public abstract class UnitInfo
		{
			public abstract string UnitKind { get; }

			public abstract string LongName { get; }

			public abstract string ShortName { get; }

			public abstract double ConvertFromSourceUnit(double value);

			public abstract double ConvertToSourceUnit(double value);

			public override bool Equals(object obj)
			{
				// Equality is by exact runtime type, so two ReturnLoss instances are equal, but a
				// subclass instance never equals a base-class instance.
				return obj != null && this.GetType() == obj.GetType();
			}

			public override int GetHashCode()
			{
				return this.GetType().GetHashCode();
			}

			public override string ToString()
			{
				return this.LongName;
			}

			public static bool operator ==(UnitInfo unit1, UnitInfo unit2)
			{
				// Both null gives true, and a null left side with a non-null right gives false;
				// otherwise the possibly overridden Equals decides.
				return object.ReferenceEquals(unit1, unit2) || (!object.ReferenceEquals(unit1, null) && unit1.Equals(unit2));
			}

			public static bool operator !=(UnitInfo unit1, UnitInfo unit2)
			{
				return !(unit1 == unit2);
			}
		}

		public static class Match
		{
			public abstract class MatchUnitInfo : UnitInfo
			{
				public override string UnitKind
				{
					get { return "Match"; }
				}
			}

			public class ReflectionCoefficient : MatchUnitInfo
			{
				public override string LongName
				{
					get { return "Reflection Coefficient"; }
				}

				public override string ShortName
				{
					get { return ""; }
				}

				public override double ConvertFromSourceUnit(double reflCoeff)
				{
					return reflCoeff;
				}

				public override double ConvertToSourceUnit(double reflCoeff)
				{
					return reflCoeff;
				}
			}

			public class ReturnLoss : MatchUnitInfo
			{
				public override string LongName
				{
					get { return "Return Loss"; }
				}

				public override string ShortName
				{
					get { return "dB"; }
				}

				public override double ConvertFromSourceUnit(double reflCoeff)
				{
					// A coefficient of 0.1 gives -20 dB; zero would give negative infinity, so
					// results are floored at -200.
					return Math.Max(20 * Math.Log10(reflCoeff), -200);
				}

				public override double ConvertToSourceUnit(double rl)
				{
					return Math.Pow(10, rl / 20);
				}
			}

			public class VSWR : MatchUnitInfo
			{
				public override string LongName
				{
					get { return "VSWR"; }
				}

				public override string ShortName
				{
					get { return "VSWR"; }
				}

				public override double ConvertFromSourceUnit(double reflCoeff)
				{
					// Clamping to 1 makes the divisor zero and the quotient infinite, which Min
					// then caps just below 100; 0.5 gives 1.5 / 0.5 = 3.
					if (reflCoeff > 1)
					{
						reflCoeff = 1;
					}

					return Math.Min((1 + reflCoeff) / (1 - reflCoeff), 100 - 0.001);
				}

				public override double ConvertToSourceUnit(double vswr)
				{
					// Inverse of the forward formula: 3 gives 2 / 4 = 0.5.
					return (vswr - 1) / (vswr + 1);
				}
			}

			public class MatchEfficiency : MatchUnitInfo
			{
				public override string LongName
				{
					get { return "Match Efficiency"; }
				}

				public override string ShortName
				{
					get { return "%"; }
				}

				public override double ConvertFromSourceUnit(double value)
				{
					// A coefficient of 0.5 gives 100 × (1 − 0.25) = 75%.
					return 100 * (1 - value * value);
				}

				public override double ConvertToSourceUnit(double value)
				{
					return Math.Sqrt(1 - value / 100);
				}
			}
		}

		public static class Frequency
		{
			public abstract class FrequencyUnitInfo : UnitInfo
			{
				public override string UnitKind
				{
					get { return "Frequency"; }
				}
			}

			public class Megahertz : FrequencyUnitInfo
			{ 
				public override string LongName
				{
					get { return "Megahertz"; }
				}

				public override string ShortName
				{
					get { return "MHz"; }
				}

				public override double ConvertFromSourceUnit(double value)
				{
					// Source frequency is hertz: 2.4e9 becomes 2400.
					return value / 1e6;
				}

				public override double ConvertToSourceUnit(double value)
				{
					return value * 1e6;
				}
			}
		}

		public static class Distance
		{
			public abstract class DistanceUnitInfo : UnitInfo
			{
				public override string UnitKind
				{
					get { return "Distance"; }
				}
			}

			public class Meters : DistanceUnitInfo
			{
				public override string LongName
				{
					get { return "Meters"; }
				}

				public override string ShortName
				{
					get { return "m"; }
				}

				public override double ConvertFromSourceUnit(double value)
				{
					return value;
				}

				public override double ConvertToSourceUnit(double value)
				{
					return value;
				}
			}

			public class Feet : DistanceUnitInfo
			{
				public override string LongName
				{
					get { return "Feet"; }
				}

				public override string ShortName
				{
					get { return "ft"; }
				}

				public override double ConvertFromSourceUnit(double value)
				{
					// Source distance is meters: 10 m gives 32.808399 ft.
					return value * 3.2808399;
				}

				public override double ConvertToSourceUnit(double value)
				{
					return value / 3.2808399;
				}
			}

			public class Nanoseconds : DistanceUnitInfo
			{
				/// <summary>
				/// Holds the velocity of propagation, which both conversions multiply by the speed
				/// of light; equality compares this object by reference.
				/// </summary>
				private readonly DataSetMetadata.DTFParameterData dtfParameters;
				private const double SpeedOfLight = 299792458;

				public Nanoseconds(DataSetMetadata.DTFParameterData dtfParameters)
				{
					this.dtfParameters = dtfParameters;
				}

				public override string LongName
				{
					get { return "Nanoseconds"; }
				}

				public override string ShortName
				{
					get { return "ns"; }
				}

				public override double ConvertFromSourceUnit(double value)
				{
					// Treats the distance as one way and returns the round-trip time: 30 m at a
					// velocity of 1 gives 60 / 299792458 s, about 200.14 ns.
					return (2 * value) / ((dtfParameters.VelocityOfPropagation * SpeedOfLight)) * 1e9;
				}

				public override double ConvertToSourceUnit(double value)
				{
					return (value / 1e9) * dtfParameters.VelocityOfPropagation * SpeedOfLight / 2;
				}

				public override bool Equals(object obj)
				{
					var other = obj as Nanoseconds;
					if (other == null)
					{
						return false;
					}

					return ReferenceEquals(this.dtfParameters, other.dtfParameters);
				}

				public override int GetHashCode()
				{
					// Base hashes by type, which stays consistent with the reference equality on
					// parameters, since equal instances share a type.
					return base.GetHashCode();
				}
			}
		}

		public static class CableLoss
		{
			public abstract class CableLossUnitInfo : UnitInfo
			{
				public override string UnitKind
				{
					get { return "Cable Loss"; }
				}
			}

			public class Decibels : CableLossUnitInfo
			{
				public override string LongName
				{
					get { return "Decibels"; }
				}

				public override string ShortName
				{
					get { return "dB"; }
				}

				/// <summary>
				/// Source cable loss is already in decibels, so both conversions are identity.
				/// </summary>
				public override double ConvertFromSourceUnit(double value)
				{
					return value;
				}

				public override double ConvertToSourceUnit(double value)
				{
					return value;
				}
			}
		}
	}
}
