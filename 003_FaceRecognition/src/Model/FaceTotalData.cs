/*
 * Bundles one totals result. PeopleTotal defaults to 0, the hour, age and sex parts stay null
 * until filled, and GetTotalData adds BuyData afterwards.
 */
using System.Collections.Generic;

namespace FaceRecognition.Model
{
    /// <summary>
    /// FaceTotalData
    /// </summary>
    public class FaceTotalData
    {
        private long _pTotal = 0;
        public long PeopleTotal
        {
            get
            {
                return _pTotal;
            }
            set
            {
                _pTotal = value;
            }
        }

        public FaceHoursData FaceHoursData
        { get; set; }
        public List<FaceAgeData> FaceAgeDataList
        { get; set; }
        public FaceSexData FaceSexData
        { get; set; }

        public BuyData BuyData
        { get;set; }
    }
}
