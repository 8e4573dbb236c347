using System;
using System.Globalization;
using System.Linq;

namespace SPAC
{
    /// <summary>
    ///     Class <c>Vector3D</c> a point or a set of angles.
    /// </summary>
    public class Vector3D
    {
        public double x;
        public double y;
        public double z;
    }

    /// <summary>
    ///     Class <c>Transform</c> a 4x4 homogeneous transform as SA hands it over, the identity when made.
    /// </summary>
    public class Transform
    {
        public double[,] T = { { 1, 0, 0, 0 }, { 0, 1, 0, 0 }, { 0, 0, 1, 0 }, { 0, 0, 0, 1 } };

        /// <summary>
        ///     Function <c>PositionReport</c> the answer to ?POS: "POS: grpName X Y Z Rx Ry Rz", the
        ///     angles fixed XYZ in degrees (R = Rz·Ry·Rx) as SA's "Get Working Transform of Object (Fixed XYZ)"
        /// </summary>
        /// <param name="response">the report</param>
        /// <param name="grpName">the group named in ?POS</param>
        /// <param name="numSignificantDigits">decimals of each value</param>
        public void PositionReport(ref string response, string grpName, int numSignificantDigits)
        {
            double toDeg = 180.0 / Math.PI;
            double[] values = { T[0, 3], T[1, 3], T[2, 3],
                                Math.Atan2(T[2, 1], T[2, 2]) * toDeg, Math.Asin(-T[2, 0]) * toDeg, Math.Atan2(T[1, 0], T[0, 0]) * toDeg };
            response = "POS: " + grpName + " " + string.Join(" ", values.Select(v => v.ToString("F" + numSignificantDigits, CultureInfo.InvariantCulture)));
        }
    }
}
