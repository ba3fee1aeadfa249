/*
 * Specializes Variable for bool values and passes the starting value straight to the base.
 */
using GARMERO.GameProgress;
using UnityEngine;

namespace GARMERO.Data
{
    public class BoolVariable : Variable<bool>
    {
        public BoolVariable(bool defaultValue) : base(defaultValue)
        {

        }

    }
}
