/*
 * Declares a start, query and stop cycle; StartProgress takes an optional duration, which is null
 * when omitted.
 */
using System;

namespace GARMERO
{
    
    public interface IProgress
    {

        void StartProgress(float? duration = null);


        bool IsProgressing();

        void StopProgress();
    }
}
