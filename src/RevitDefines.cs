using System;

namespace DraviLix
{
   /// <summary>
   /// This object houses all the constants for EPC. Changes to add, 
   /// modify or delete settings should be restrained to this class for uniformity.
   /// </summary>
   public sealed class RevitDefines
   {
      // Synopsis:	This class holds all the shared constants. Conversion factors,
      // useful program constants and error constants are all included.
      // Description: 	This class makes the constants available as public
      // members of the class and can be used by all applications. 

      public const Int32 EPC_CLOCKWISE = -1;
      /// <summary>
      /// Rotation direction signs follow the usual math convention: counterclockwise is positive,
      /// clockwise negative, so multiplying an angle by one of these gives its signed sweep.
      /// </summary>
      public const Int32 EPC_COUNTERCLOCKWISE = 1;

      /// <summary>
      /// Defines the indicator if offset is to the right
      /// </summary>
      public const Int32 EPC_OFFSET_RIGHT = 1;

      /// <summary>
      /// Defines the indicator if offset is to the left
      /// </summary>
      public const Int32 EPC_OFFSET_LEFT = 2;

      /// <summary>
      /// Defines the indicator for an angle
      /// </summary>
      public const Int32 EPC_ANGLE = 11;

      /// <summary>
      /// Defines the line has angle to the right
      /// </summary>
      public const Int32 EPC_ANGLE_RIGHT = 12;

      /// <summary>
      /// Defines the line has angle to the left
      /// </summary>
      public const Int32 EPC_ANGLE_LEFT = 13;

      /// <summary>
      /// Defines the line deflects to the right
      /// </summary>
      public const Int32 EPC_DEFLECT_RIGHT = 14;

      /// <summary>
      /// Defines the line deflects to the left
      /// </summary>
      public const Int32 EPC_DEFLECT_LEFT = 15;

      /// <summary>
      /// Defines Leg type Normal only
      /// </summary>
      public const Int32 EPC_TYPE_LEGLIST_NORMAL = 0;

      /// <summary>
      /// Defines Leg type Spline Leg only
      /// </summary>
      public const Int32 EPC_TYPE_LEGLIST_SPLINE = 1;

      /// <summary>
      /// Defines Leg type Fit Leg only
      /// </summary>
      public const Int32 EPC_TYPE_LEGLIST_FIT = 2;

      /// <summary>
      /// Defines Leg type All Legs including splines
      /// </summary>
      public const Int32 EPC_TYPE_LEGLIST_ALL = 3;

      /// <summary>
      /// The leg-list types 0 to 3 form a run and this value extends it to 4, so it must not reuse
      /// any of the earlier numbers.
      /// </summary>
      public const Int32 EPC_TYPE_SM_CURVE_BREAKLINES = 4;

      /// <summary>
      /// Defines the tolerance for point comparison
      /// </summary>
      public const Double EPC_TOL_POINTS = 0.00001;

      /// <summary>
      /// Defines the tolerance for point comparison
      /// </summary>
      public const Double EP_EPC_TOL_POINTS = 0.000000001;

      /// <summary>
      /// Defines the tolerance for length comparison
      /// </summary>
      public const Double EPC_TOL_LENGTH = 0.00001;

      /// <summary>
      /// Defines the tolerance for station comparison
      /// </summary>
      public const Double EPC_TOL_STATION = 0.00001;

      /// <summary>
      /// Defines the tolerance for angle comparison
      /// </summary>
      public const double EPC_TOL_ANGLE = 0.0000000001;

      /// <summary>
      /// Defines the tolerance for EPoly comparison
      /// </summary>
      public const Double EPC_TOL_EPOLY = 0.001;

      /// <summary>
      /// Defines the tolerance for drawing elements in Revit
      /// </summary>
      public const Double EPC_TOL_REVIT_DRAW_LINE = 0.0025;

      /// <summary>
      /// Defines the tolerance for offsets
      /// </summary>
      public const Double OFFSET_TOLERANCE = 0.01;

      /// <summary>
      /// Defines meters per foot
      /// </summary>
      public const Double EPC_METERS_PER_FOOT = 0.3048;

      /// <summary>
      /// Defines feet per inch
      /// </summary>
      public const Double EPC_FOOT_PER_INCH = 0.0833333;

      /// <summary>
      /// Defines inches per foot
      /// </summary>
      public const Double EPC_INCHES_PER_FOOT = 12.0;

      /// <summary>
      /// Defines meters per inch
      /// </summary>
      public const Double EPC_METERS_PER_INCH = 0.0254;

      /// <summary>
      /// Defines feet per kilometer
      /// </summary>
      public const Double EPC_FEETS_PER_KILOMETER = 3280.8399;

      /// <summary>
      /// Defines feet per mile
      /// </summary>
      public const Double EPC_FEETS_PER_MILE = 5280.0;

      /// <summary>
      /// Defines radians per degree
      /// </summary>
      public const Double EPC_RADIANS_PER_DEGREE = 0.0174532925;

      /// <summary>
      /// Defines hectares per square foot
      /// </summary>
      public const Double EPC_HECTARES_PER_SQUARE_FOOT = 0.000009290304;

      /// <summary>
      /// Defines square inches per square foot
      /// </summary>
      public const Double EPC_SQUARE_INCHES_PER_SQUARE_FOOT = 12.0 * 12.0;

      /// <summary>
      /// Defines square millimeters per square meter
      /// </summary>
      public const Double EPC_SQUARE_MILLIMETERS_PER_SQUARE_METER = 1000.0 * 1000.0;

      /// <summary>
      /// Defines square centimeters per square meter
      /// </summary>
      public const Double EPC_SQUARE_CENTIMETERS_PER_SQUARE_METER = 100.0 * 100.0;

      /// <summary>
      /// Defines square feet per acre
      /// </summary>
      public const Double EPC_SQUARE_FEET_PER_ACRE = 43560.0;

      /// <summary>
      /// Defines square meters per square foot
      /// </summary>
      public const Double EPC_SQUARE_METERS_PER_SQUARE_FOOT = 0.09290304;

      /// <summary>
      /// Defines cubic feet per cubic yard
      /// </summary>
      public const Double EPC_CUBIC_FEET_PER_CUBIC_YARD = 3.0 * 3.0 * 3.0;

      /// <summary>
      /// Defines gallons per cubic foot
      /// </summary>
      public const Double EPC_GALLONS_PER_CUBIC_FOOT = 7.48052;

      /// <summary>
      /// Defines cubic meters per cubic foot
      /// </summary>
      public const Double EPC_CUBIC_METERS_PER_CUBIC_FOOT = 0.028316846592;

      /// <summary>
      /// Defines Liters per cubic foot
      /// </summary>
      public const Double EPC_LITERS_PER_CUBIC_FOOT = 28.316846592;

      /// <summary>
      /// Defines value of pi
      /// </summary>
      public const Double EPC_PI = 3.141592653589793;

      /// <summary>
      /// Defines pi divided by two
      /// </summary>
      public const Double EPC_PI_OVER_2 = 1.5707963267948966;


      /// <summary>
      /// Defines two pi
      /// </summary>
      public const Double EPC_2PI = 6.283185307179586;

      /// <summary>
      /// Defines three pi over two
      /// </summary>
      public const Double EPC_3PI_OVER_2 = 4.71238898038469;

      /// <summary>
      /// Defines the factor to convert degrees to radians
      /// </summary>
      public const Double EPC_DEGREES_TO_RADIANS = 0.017453292519943295;

      /// <summary>
      /// Defines the abbreviation for Feet
      /// </summary>
      public const string EPC_FOOT_ABBREVIATION = "'";

      /// <summary>
      /// Defines the abbreviation for Inch
      /// </summary>
      public const string EPC_INCH_ABBREVIATION = "\"";

      /// <summary>
      /// Defines the abbreviation for Meter
      /// </summary>
      public const string EPC_METER_ABBREVIATION = "m";

      /// <summary>
      /// Defines the abbreviation for Centimeter
      /// </summary>
      public const string EPC_CENTIMETER_ABBREVIATION = "cm";

      /// <summary>
      /// Defines the abbreviation for Millimeter
      /// </summary>
      public const string EPC_MILLIMETER_ABBREVIATION = "mm";

      /// <summary>
      /// Defines the abbreviation for Foot (LF)
      /// </summary>
      public const string EPC_FOOT_LF_ABBREVIATION = "LF";

      /// <summary>
      /// Defines the abbreviation for Degrees
      /// </summary>
      public const string EPC_DEGREE_ABBREVIATION = "°";  // "°"

      /// <summary>
      /// Defines the abbreviation for Minutes
      /// </summary>
      public const string EPC_MINUTE_ABBREVIATION = "'";

      /// <summary>
      /// Defines the abbreviation for Seconds
      /// </summary>
      public const string EPC_SECOND_ABBREVIATION = @"""";

      /// <summary>
      /// Defines the abbreviation for Square Feet
      /// </summary>
      public const string EPC_SQUARE_FOOT_ABBREVIATION = "ft²";

      /// <summary>
      /// Defines the abbreviation for Square Feet (SF)
      /// </summary>
      public const string EPC_SQUARE_FOOT_SF_ABBREVIATION = "SF";

      /// <summary>
      /// Defines the abbreviation for Square Inch
      /// </summary>
      public const string EPC_SQUARE_INCH_ABBREVIATION = "in²"; 

      /// <summary>
      /// Defines the abbreviation for Square Meter
      /// </summary>
      public const string EPC_SQUARE_METER_ABBREVIATION = "m²"; 

      /// <summary>
      /// Defines the abbreviation for Square Centimeter
      /// </summary>
      public const string EPC_SQUARE_CENTIMETER_ABBREVIATION = "cm²";

      /// <summary>
      /// Defines the abbreviation for Square Millimeter
      /// </summary>
      public const string EPC_SQUARE_MILLIMETER_ABBREVIATION = "mm²"; 

      /// <summary>
      /// Defines the abbreviation for Acres
      /// </summary>
      public const string EPC_ACRE_ABBREVIATION = "acres"; 

      /// <summary>
      /// Defines the abbreviation for Hectares
      /// </summary>
      public const string EPC_HECTARCE_ABBREVIATION = "hectare";

      /// <summary>
      /// Defines the abbreviation for Cubic Feet
      /// </summary>
      public const string EPC_CUBIC_FOOT_ABBREVIATION = "ft³"; 

      /// <summary>
      /// Defines the abbreviation for Cubic Feet (CF)
      /// </summary>
      public const string EPC_CUBIC_FOOT_CF_ABBREVIATION = "CF";

      /// <summary>
      /// Defines the abbreviation for Cubic Yard
      /// </summary>
      public const string EPC_CUBIC_YARD_ABBREVIATION = "CY";

      /// <summary>
      /// Defines the abbreviation for Cubic Meter
      /// </summary>
      public const string EPC_CUBIC_METER_ABBREVIATION = "m³";

      /// <summary>
      /// Defines the abbreviation for Liters
      /// </summary>
      public const string EPC_LITER_ABBREVIATION = "L"; 

      /// <summary>
      /// Defines the abbreviation for US Gallons
      /// </summary>
      public const string EPC_US_GALLONS_ABBREVIATION = "gal"; 

      /// <summary>
      /// Defines the scale ratio of 1:12
      /// </summary>
      public const string EPC_RATIO_12 = ":12";

      /// <summary>
      /// Defines the scale ratio of 1:10
      /// </summary>
      public const string EPC_RATIO_10 = ":10";

      /// <summary>
      /// Defines the scale ratio of 1:12
      /// </summary>
      public const string EPC_12_INCH = @"/ 12"""; 

      /// <summary>
      /// Defines the scale ratio per one foot
      /// </summary>
      public const string EPC_1_FEET = "/ 1' - 0\""; 

      /// <summary>
      /// Defines the scale ratio of 1:1000
      /// </summary>
      public const string EPC_1000_MM = "/ 1000"; 

      /// <summary>
      /// Defines the abbreviation for millimeter
      /// </summary>
      public const string EPC_MM = "mm"; 

      /// <summary>
      /// Defines the abbreviation for percentage
      /// </summary>
      public const string EPC_PERCENTAGE_SIGN = "%"; 

      /// <summary>
      /// Defines the maximum denominator we want to display in inches
      /// </summary>
      public const int EPC_DISPLAY_MAX_INCH_DENOMINATOR = 256; 

      /// <summary>
      /// Defines the number of digits for foot
      /// </summary>
      public const double EPC_DISPLAY_MIN_DECIMAL_FEET = 0.001; 

      /// <summary>
      /// Defines the number of digits for inch
      /// </summary>
      public const double EPC_DISPLAY_MIN_DECIMAL_INCH = 0.01; 

      /// <summary>
      /// Defines the number of digits for meter
      /// </summary>
      public const double EPC_DISPLAY_MIN_DECIMAL_METER = 0.0001;

      /// <summary>
      /// Defines the number of digits for centimeter
      /// </summary>
      public const double EPC_DISPLAY_MIN_DECIMAL_CENTIMETER = 0.01;
 
      /// <summary>
      /// Defines the number of digits for millimeter
      /// </summary>
      public const double EPC_DISPLAY_MIN_DECIMAL_MILLIMETER = 0.1; 

      /// <summary>
      /// Defines the number of digits for degrees
      /// </summary>
      public const double EPC_DISPLAY_MIN_DECIMAL_DEGREE = 0.001; 

      /// <summary>
      /// Defines the number of digits for square foot
      /// </summary>
      public const double EPC_DISPLAY_MIN_DECIMAL_SQUARE_FOOT = 0.01;

      /// <summary>
      /// Defines the number of digits for square inch
      /// </summary>
      public const double EPC_DISPLAY_MIN_DECIMAL_SQUARE_INCH = 0.01; 

      /// <summary>
      /// Defines the number of digits for square meter
      /// </summary>
      public const double EPC_DISPLAY_MIN_DECIMAL_SQUARE_METER = 0.001;

      /// <summary>
      /// Defines the number of digits for square centimeter
      /// </summary>
      public const double EPC_DISPLAY_MIN_DECIMAL_SQUARE_CENTIMETER = 0.01; 

      /// <summary>
      /// Defines the number of digits for square millimeter
      /// </summary>
      public const double EPC_DISPLAY_MIN_DECIMAL_SQUARE_MILLIMETER = 0.01;
      /// <summary>
      /// Defines the number of digits for acres
      /// </summary>
      public const double EPC_DISPLAY_MIN_DECIMAL_ACRE = 0.0001;

      /// <summary>
      /// Defines the number of digits for hectares
      /// </summary>
      public const double EPC_DISPLAY_MIN_DECIMAL_HECTARE = 0.0001;
 
      /// <summary>
      /// Defines the number of digits for cubic foot
      /// </summary>
      public const double EPC_DISPLAY_MIN_DECIMAL_CUBIC_FOOT = 0.01; 

      /// <summary>
      /// Defines the number of digits for cubic yard
      /// </summary>
      public const double EPC_DISPLAY_MIN_DECIMAL_CUBIC_YARD = 0.01; 

      /// <summary>
      /// Defines the number of digits for cubic meter
      /// </summary>
      public const double EPC_DISPLAY_MIN_DECIMAL_CUBIC_METER = 0.001; 

      /// <summary>
      /// Defines the number of digits for liter
      /// </summary>
      public const double EPC_DISPLAY_MIN_DECIMAL_LITER = 0.1;
        /// <summary>
        /// Defines the number of digits for US gallon
        /// </summary>
        public const double EPC_DISPLAY_MIN_DECIMAL_US_GALLON = 0.1;
        /// <summary>
        /// Defines the number of digits for percentage
        /// </summary>
        public const double EPC_DISPLAY_MIN_DECIMAL_PERCENTAGE = 0.0001;

      // EPoint utility return status
      public const Int32 EPC_SUCCESS = 0;  
      /// <summary>
      /// Success is zero and every other code is nonzero, so callers can test a result against
      /// EPC_SUCCESS alone. The generic codes 1 and 6 sit outside the numbered sections below.
      /// </summary>
      public const Int32 EPC_ERROR = 1;  
      public const Int32 EPC_FAIL = 6;
      // EPoint utility error code section 5xx.	
      public const Int32 EPC_STATION_OUT_OF_RANGE = 506; 

      // EPoint utility error code section 7xx. 
      public const Int32 EPC_ILLEGAL_OBJECT_TYPE = 700;

      /// <summary>
      /// The 11xx codes report how two lines or points relate. Each value must stay unique across
      /// all the sections, because one return value may carry any of them.
      /// </summary>
      public const Int32 EPC_LINES_PARALLEL = 1103;
      public const Int32 EPC_LINES_INTERSECT_REVERSE_NONE = 1104;
      public const Int32 EPC_POINTS_DUPLICATE_XY = 1105;
      public const Int32 EPC_LINES_INTERSECT_REVERSE_BOTH = 1106;
      public const Int32 EPC_LINES_INTERSECT_REVERSE_FIRST = 1107;
      public const Int32 EPC_LINES_IDENTICAL_SAME_DIR = 1108;
      public const Int32 EPC_LINES_IDENTICAL_OPPOSITE_DIR = 1109;
      public const Int32 EPC_LINES_NOT_IDENTICAL = 1110;
      public const Int32 EPC_LINES_COLINEAR = 1111;
      public const Int32 EPC_LINES_INTERSECT_REVERSE_SECOND = 1112;
      public const Int32 EPC_POINTS_DUPLICATE_XYZ = 1113;



      /// <summary>
      /// The 12xx codes cover arcs. The two delta codes separate a sweep of exactly pi from one
      /// greater than pi.
      /// </summary>
      public const Int32 EPC_ARC_NOT_DUPLICATE = 1209;
      public const Int32 EPC_ARC_INVALID_CHORD_LENGTH = 1210;
      public const Int32 EPC_ARC_DELTA_EQUALS_PI = 1211;
      public const Int32 EPC_ARC_DELTA_OVER_PI = 1212;

      // EPoint utility error code section 16xx.
      public const Int32 EPC_INTERSECT_NONE = 1600;
      /// <summary>
      /// The 16xx codes describe how two objects relate: no intersection (with the reason),
      /// crossing once or twice, overlapping, containment, and shared endpoints. 1603 is not used.
      /// </summary>
      public const Int32 EPC_INTERSECT_NONE_INSIDE = 1601;
      public const Int32 EPC_INTERSECT_NONE_OUTSIDE = 1602;
      public const Int32 EPC_INTERSECT_NONE_DUPLICATE = 1604;
      public const Int32 EPC_INTERSECT_NONE_CONCENTRIC = 1605;
      public const Int32 EPC_OBJECTS_INTERSECT = 1606;
      public const Int32 EPC_OBJECTS_INTERSECT_TWICE = 1607;
      public const Int32 EPC_OBJECTS_OVERLAP = 1608;
      public const Int32 EPC_OBJECTS_DONT_OVERLAP = 1609;
      public const Int32 EPC_OBJECT1_WITHIN_OBJECT2 = 1610;
      public const Int32 EPC_OBJECT2_WITHIN_OBJECT1 = 1611; 
      public const Int32 EPC_OBJECTS_SHARE_ONE_ENDPOINT = 1612;
      public const Int32 EPC_OBJECTS_SHARE_TWO_ENDPOINTS = 1613;
      public const Int32 EPC_OBJECTS_SHARE_STARTPOINT = 1614;
      public const Int32 EPC_OBJECTS_SHARE_ENDPOINT = 1615;
      public const Int32 EPC_OBJECTS_SHARE_START_ENDPOINT = 1616;
      public const Int32 EPC_OBJECTS_SHARE_END_STARTPOINT = 1617;
      public const Int32 EPC_OBJECTS_OVERLAP_ONE_ENDPOINT = 1618;
      public const Int32 EPC_OBJECTS_OVERLAP_TWICE_SHARE_ONE_ENDPOINT = 1619;
      public const Int32 EPC_OBJECTS_OVERLAP_TWICE = 1620;

      // EPoint utility error code section 17xx.
      public const Int32 EPC_WITHIN_OBJECT = 1700; 
      /// <summary>
      /// The 17xx pair is a yes or no answer for containment. 1903 in the next section reports the
      /// boundary case of a point lying on a polygon.
      /// </summary>
      public const Int32 EPC_NOT_WITHIN_OBJECT = 1701;  
      // EPoint utility error code section 19xx.
      public const Int32 EPC_POINT_ON_POLYGON = 1903;
      // EPoint utility error code section 25xx.
      public const Int32 EPC_INVALID_ANGULAR_UNITS = 2500;

      // Error Constant section
      public const Double EPC_THE_BIG_ONE = 1.7976931348623157E+308;  

      // Temperature Constants section
      public const Int32 EPC_FAHRENHEIT = 0; 
      /// <summary>
      /// Temperature, pressure and angular unit selectors each restart at zero, so their values
      /// overlap one another. Only compare one against the constants of its own group.
      /// </summary>
      public const Int32 EPC_CELSIUS = 1;  
      public const Int32 EPC_KELVIN = 2;  

      // Pressure Constants section 
      public const Int32 EPC_INCHES_HG = 0; 
      public const Int32 EPC_MM_HG = 1; 
      public const Int32 EPC_HPA = 2;  
      public const Int32 EPC_MILLIBARS = 3;  

      // Linear Distance   
      public const Int32 EPC_INCHES = 20; 
      /// <summary>
      /// Linear, area, volume, flow and velocity unit ids share one numbering, split into decades
      /// (2x, 3x, 4x, 70 to 85), so they do not collide with each other.
      /// </summary>
      public const Int32 EPC_FEET = 21;  
      public const Int32 EPC_YARDS = 22;  
      public const Int32 EPC_MILES = 23; 
      public const Int32 EPC_MILLIMETERS = 24;  
      public const Int32 EPC_CENTIMETERS = 25;  
      public const Int32 EPC_METERS = 26; 
      public const Int32 EPC_KILOMETERS = 27;
      public const Int32 EPC_USSURVEY_FEET = 28; 
 
      // Area 
      public const Int32 EPC_ACRES = 30;  
      public const Int32 EPC_HECTARES = 31;  
      public const Int32 EPC_SQUARE_FEET = 32;  
      public const Int32 EPC_SQUARE_METERS = 33;  
      public const Int32 EPC_SQUARE_MILES = 34;  
      public const Int32 EPC_SQUARE_KILOMETERS = 35;  
      public const Int32 EPC_SQUARE_INCHES = 36;  
      public const Int32 EPC_SQUARE_MILLIMETERS = 37;  
      public const Int32 EPC_SQUARE_CENTIMETERS = 38; 
 
      // Volume
      public const Int32 EPC_CUBIC_FEET = 40;  
      public const Int32 EPC_CUBIC_METERS = 41;  
      public const Int32 EPC_ACRE_FEET = 42;  
      public const Int32 EPC_CUBIC_YARDS = 43; 
      public const Int32 EPC_GALLONS = 44;  
      public const Int32 EPC_HECTARE_METERS = 45;  
      public const Int32 EPC_LITERS = 46;  
      public const Int32 EPC_CUBIC_INCHES = 47; 
      public const Int32 EPC_IMP_GALLONS = 48;  

      // Flow
      public const Int32 EPC_CUBIC_METERS_PER_SECOND = 70;  
      public const Int32 EPC_CUBIC_FEET_PER_SECOND = 71;
      public const Int32 EPC_GALLONS_PER_DAY = 72;  
      public const Int32 EPC_IMP_GALLONS_PER_DAY = 73;  
      public const Int32 EPC_CUBIC_FEET_PER_DAY = 74;  
      public const Int32 EPC_ACRE_FEET_PER_DAY = 75;  
      public const Int32 EPC_GALLONS_PER_MINUTE = 76;  
      public const Int32 EPC_IMP_GALLONS_PER_MINUTE = 77;  
      public const Int32 EPC_LITER_PER_MINUTE = 78;  
      public const Int32 EPC_LITER_PER_SECOND = 79; 
      public const Int32 EPC_INCHES_PER_HOUR = 80;  
      public const Int32 EPC_MILLIMETERS_PER_HOUR = 81;  

      // Velocity
      public const Int32 EPC_METERS_PER_SECOND = 82; 
      public const Int32 EPC_FEET_PER_SECOND = 83;  
      public const Int32 EPC_MILES_PER_HOUR = 84;  
      public const Int32 EPC_KILOMETERS_PER_HOUR = 85;  

      // Angular Units  
      public const Int32 EPC_DECIMAL_DEGREES = 0;  
      /// <summary>
      /// These angular selectors start at 0 and overlap the temperature and pressure ids.
      /// EPC_INVALID_ANGULAR_UNITS (2500) is the code returned when a value falls outside this set.
      /// </summary>
      public const Int32 EPC_DEG_MIN_SEC = 1;  
      public const Int32 EPC_GRADS = 2;  
      public const Int32 EPC_MILS = 3;  
      public const Int32 EPC_RADIANS = 4;   

      // Linear Measurement System
      public const Int32 EPC_ENGLISH = 0;  
      /// <summary>
      /// The measurement-system flag chooses between imperial and metric defaults, such as the
      /// paired phase ids below.
      /// </summary>
      public const Int32 EPC_METRIC = 1; 
 
      // Alignment Leg Order
      public const Int32 LEG_LINE_ORDER = 0;   
      /// <summary>
      /// Alignment legs are ordered with lines first (0), then arcs (1).
      /// </summary>
      public const Int32 LEG_ARC_ORDER = 1;   

      // GPC Org
      public const Int32 PROJECT_INNER_SLOPES = 0;              
      /// <summary>
      /// The slope-projection modes 0 to 5 control which side slopes, curbs and inner slopes get
      /// projected.
      /// </summary>
      public const Int32 EXCLUDE_INNER_SLOPES = 1;              
      public const Int32 PROJECT_LEFT_SLOPES = 2;              
      public const Int32 PROJECT_RIGHT_SLOPES = 3;              
      public const Int32 PROJECT_NO_SLOPES = 4;              
      public const Int32 PROJECT_NO_CURBS_SLOPES = 5;              
      /// <summary>
      /// Each phase id comes paired with an imperial or a metric variant. Pick the one that matches
      /// the EPC_ENGLISH or EPC_METRIC setting.
      /// </summary>
      public const Int32 IMPERIAL_NEW_CONSTRUCTION_PHASE = 118390;  
      public const Int32 IMPERIAL_EXISTING_PHASE = 32440;          
      public const Int32 METRIC_NEW_CONSTRUCTION_PHASE = 86961;    
      public const Int32 METRIC_EXISTING_PHASE = 12589;            

      // Revit 2011
      public const string EPC_EPDR_REGISTRY_KEY = @"Software\CalsaNia Software\CalsaNia Data Reduction";

      // A sealed utility class which defines the epsilon types and their respective
      // values of the tolerance type
      public sealed class Tolerance 
      {
         /// <summary>
         /// These are named magnitudes for passing as the tolerance argument to EQ, GE, LE, LT and
         /// GT.
         /// </summary>
         public const Double OneTenth = 0.1;              
         public const Double OneHundredth = 0.01;           
         public const Double OneThousandth = 0.001;         
         public const Double TenThousandth = 0.0001;        
         public const Double OneHundredThousandth = 0.00001;
         public const Double OneMillionth = 0.000001;       
         public const Double OneHundredMillionth = 0.0000001;
         public const Double OneBillionth = 0.00000001;
         public const Double OneTrillionth = 0.0000000001;
      }

      /// <summary>
      /// Utility class to determine if value1 is greater than or equal to value2.
      /// </summary>
      /// <param name="_dX">First value.</param>
      /// <param name="_dY">Second value.</param>
      /// <returns></returns>
      public static bool GE(double _dX, double _dY)
      {
         // Without an explicit tolerance, 0.0001 applies. For example, 1.00005 counts as greater
         // than or equal to 1.0001.
         Double dTolerance = Tolerance.TenThousandth;
         return GE(_dX, _dY, dTolerance);
      } // GE()

      /// <summary>
      /// Utility class to determine if value1 is greater than or equal to value2.
      /// </summary>
      /// <param name="_dX">First value.</param>
      /// <param name="_dY">Second value.</param>
      /// <param name="_dTolerance">Tolerance.</param>
      /// <returns></returns>
      public static bool GE(double _dX, double _dY, double _dTolerance)
      {
         bool bResult;
         // This test is true when x is strictly greater, or when x lies within tolerance of y, so
         // an x slightly below y still passes. For example, GE(0.99995, 1.0) is true.
         bResult = ((_dY < _dX) || EQ(_dX, _dY, _dTolerance));
         return bResult;
      } // GE()

      /// <summary>
      /// Utility class to determine if value1 is less than or equal to value2.
      /// </summary>
      /// <param name="_dX">First value.</param>
      /// <param name="_dY">Second value.</param>
      /// <returns></returns>
      public static bool LE(double _dX, double _dY)
      {
         // Defaults to the 0.0001 tolerance, the same one the other overloads use.
         Double epsilon = Tolerance.TenThousandth; 
         return LE(_dX, _dY, epsilon);
      } // LE()

      /// <summary>
      /// Utility class to determine if value1 is less than or equal to value2.
      /// </summary>
      /// <param name="_dX">First value.</param>
      /// <param name="_dY">Second value.</param>
      /// <param name="_dTolerance">Tolerance.</param>
      /// <returns></returns>
      public static bool LE(double _dX, double _dY, double _dTolerance)
      {
         bool bResult;
         // Mirrors GE: true when x is strictly smaller, or when x is within tolerance of y.
         bResult = ((_dY > _dX) || EQ(_dX, _dY, _dTolerance));
         return bResult;
      } // LE()

      /// <summary>
      /// Utility class to determine if value1 is less than to value2.
      /// </summary>
      /// <param name="_dX">First value.</param>
      /// <param name="_dY">Second value.</param>
      /// <returns></returns>
      public static bool LT(double _dX, double _dY)
      {
         // Defaults to a tolerance of 0.0001.
         Double dTolerance = Tolerance.TenThousandth;
         return LT(_dX, _dY, dTolerance);
      } // LT()

      /// <summary>
      /// Utility class to determine if value1 is less than to value2.
      /// </summary>
      /// <param name="_dX">First value.</param>
      /// <param name="_dY">Second value.</param>
      /// <param name="_dTolerance">Tolerance.</param>
      /// <returns></returns>
      public static bool LT(double _dX, double _dY, double _dTolerance)
      {
         // Strictly less, beyond tolerance. LT(0.99995, 1.0) is false because the two values count
         // as equal.
         return !GE(_dX, _dY, _dTolerance);
      } // LT()

      /// <summary>
      /// Utility class to determine if value1 is eqaul to value2.
      /// </summary>
      /// <param name="_dX">First value.</param>
      /// <param name="_dY">Second value.</param>
      /// <returns></returns>
      public static bool EQ(double _dX, double _dY)
      {
         // Defaults to a tolerance of 0.0001, so 1.00005 equals 1.0.
         Double epsilon = Tolerance.TenThousandth;
         return EQ(_dX, _dY, epsilon);
      } // EQ()

      /// <summary>
      /// Utility class to determine if value1 is eqaul to value2.
      /// </summary>
      /// <param name="_dX">First value.</param>
      /// <param name="_dY">Second value.</param>
      /// <param name="_dTolerance">Tolerance.</param>
      /// <returns></returns>
      public static bool EQ(double _dX, double _dY, double _dTolerance)
      {
         // The comparison is inclusive, so a difference exactly equal to the tolerance still
         // counts as equal. A NaN input always yields false.
         return Math.Abs(_dX - _dY) <= _dTolerance;
      } // EQ()

      /// <summary>
      /// Utility class to determine if value1 is greater than to value2.
      /// </summary>
      /// <param name="_dX">First value.</param>
      /// <param name="_dY">Second value.</param>
      /// <returns></returns>
      public static bool GT(double _dX, double _dY)
      {
         // Defaults to a tolerance of 0.0001.
         Double dTolerance = Tolerance.TenThousandth;
         return GT(_dX, _dY, dTolerance);
      } // GT()

      /// <summary>
      /// Utility class to determine if value1 is greater than to value2.
      /// </summary>
      /// <param name="_dX">First value.</param>
      /// <param name="_dY">Second value.</param>
      /// <param name="_dTolerance">Tolerance.</param>
      /// <returns></returns>
      public static bool GT(double _dX, double _dY, double _dTolerance)
      {
         // Strictly greater, beyond tolerance. GT(1.00005, 1.0) is false.
         return !LE(_dX, _dY, _dTolerance);
      } // GT()
   }
} // namespace
