/*
 * Holds a slope and a constant as settable properties, both zero until a caller assigns them.
 */
using System.Data;

namespace LMView.Class
{
    class LinearRegression
    {

        public double slope
        {
            get;
            set;
        }
     
        public double constance
        {
            get;
            set;
        }


        public LinearRegression(DataTable objDataTable)
        {
        }

    }
}
