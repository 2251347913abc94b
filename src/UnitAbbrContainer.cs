/*
 * Immutable holder that pairs a unit abbreviation with one English and one metric conversion
 * factor; the constructor sets all three values, and the read-only properties only return them.
 */
namespace DraviLix
{
   public class UnitAbbrContainer
   {
      private string m_strAbbreviation;
      private double m_dEnglishFactor;
      private double m_dMetricFactor;

      /// <summary>
      /// No argument is checked, so a null abbreviation or a zero factor is stored exactly as
      /// given.
      /// </summary>
      public UnitAbbrContainer(string _strAbbreviation, double _dEnglishFactor, 
         double _dMetricFactor)
      {
         m_strAbbreviation = _strAbbreviation;
         m_dEnglishFactor = _dEnglishFactor;
         m_dMetricFactor = _dMetricFactor;
      }

      /// <summary>Abbreviation</summary>
      public string Abbreviation
      {
         get
         {
            return m_strAbbreviation;
         }
      }
      /// <summary>English Factor</summary>
      public double EnglishFactor
      {
         get
         {
            return m_dEnglishFactor;
         }
      }
      /// <summary>Metric Factor</summary>
      public double MetricFactor
      {
         get
         {
            return m_dMetricFactor;
         }
      }
   }
}
