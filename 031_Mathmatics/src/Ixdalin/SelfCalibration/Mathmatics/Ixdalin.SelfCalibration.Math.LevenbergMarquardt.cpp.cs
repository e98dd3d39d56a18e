using System;
using System.Linq;

namespace Ixdalin.SelfCalibration.Mathmatics
{
    /// <summary>
    /// This is an Helper Class which encapsulate the unmanged Levenberg-Marquardt
    /// Optimization Algorithm
    /// </summary>
    public partial class LevenbergMarquardt:System.IDisposable
    {
#region Members
        /// <summary>
        /// These hold native allocations owned by this object and released only through CleanUp.
        /// </summary>
        unsafe LM* lm;
        unsafe LmEvaluateHandler* cb;
        int n_par_;
        volatile bool canceled_;
#endregion
#region Methods

#region Public
        /// <summary>
        /// This function <b>must</b> be overridden in an inheriting class.
        /// <br>This function will be called by the unmanged implementation
        /// of the Levenberg-Marquardt Alogrithm</br>
        /// </summary>
        /// <param name="param">
        /// Current set of Parameters which are evaluated
        /// </param>
        /// <param name="m_dat">
        /// Number of measured values
        /// </param>
        /// <param name="fvec">
        /// The calculated values
        /// </param>
        /// <returns>True when successful</returns>
        protected virtual bool Evaluate(double[] param, int m_dat, ref double[] fvec)
        {
            // The base version reports failure, so an optimizer run on an object that does not
            // override Evaluate gets false from every evaluation.
            return false;
        }

        /// <summary>
        /// Do not use this function directly.
        /// <br>Use the overrideable delegate Evaluate instead</br>
        /// </summary>
        public unsafe bool Evaluate(double* par, int m_dat, double* fvec)
        {
            // canceled_ is volatile because Cancel is typically called from another thread. Once
            // it is set, every later callback returns false without touching the buffers.
            if (!canceled_)
            {
                return EvaluateUnsafe(par, m_dat, fvec);
            }
            return false;
        }

        /// <summary>
        /// This method cancels the optimization part.
        /// It may usefull for user interfaces.
        /// </summary>
        public void Cancel()
        {
            canceled_ = true;
        }
#endregion

#region Private
        unsafe void CleanUp()
        {
            if (cb != null)
            {
                delete(cb);
                cb = null;
            }
            // lm is deleted with a null check, like cb.
            if (lm != null)
            {
                delete(lm);
                lm = null;
            }
        }
#endregion

#region Protected
        /// <summary>
        /// This is the wrapper function which will be called by the unmanaged levmar library.
        /// </summary>
        /// <param name="par">Pointer to use if using methods from <seealso cref="System.Runtime.InteropServices.Marshal"/></param>
        /// <param name="m_dat">The length of the measured values</param>
        /// <param name="fvec">Pointer to use if using methods from <seealso cref="System.Runtime.InteropServices.Marshal"/>.</param>
        protected unsafe virtual bool EvaluateUnsafe(double* par, int m_dat, double* fvec)
        {
            double[] fvec_cs = null;
            double[] par_cs = null;

            //convert measurements and parameters from pointers to
            //managed arrays. 
            par_cs = new double[n_par_];
            // Sizes come from n_par_ and the m_dat argument. Both must match the native buffer
            // lengths, or Marshal.Copy reads or writes past them.
            fvec_cs = new double[m_dat];
            IntPtr x1 = new IntPtr(par);
            System.Runtime.InteropServices.Marshal.Copy(x1, par_cs, 0, n_par_);
            IntPtr x2 = new IntPtr(fvec);
            // Copying fvec in first means an override that only overwrites some entries leaves the
            // rest with the values the native side passed in.
            System.Runtime.InteropServices.Marshal.Copy(x2, fvec_cs, 0, m_dat);

            //call the virtual cost optimized cost function which
            //should be overwriten in the inherited class to 
            //optimize the parameter set par using fvec
            bool result = Evaluate(par_cs, m_dat, ref fvec_cs);

            //copy the new fvec array back to the unmanaged space
            //for the levmar library to process further.
            IntPtr x3 = new IntPtr(fvec);
            // Copies back whatever fvec_cs holds after the override. If Evaluate replaced it
            // through ref with a shorter array, this copy throws.
            System.Runtime.InteropServices.Marshal.Copy(fvec_cs, 0, x3, m_dat);
            return result;
        }

        /// <summary>
        /// This is the overridable (virtual) dispose (deconstructor) function
        /// to clean up the unmanged memory
        /// </summary>
        /// <param name="disposing">
        /// true if the function was called from Dispose.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Native memory is freed only on an explicit Dispose, never from a finalizer path.
            if (disposing)
                CleanUp();
        }
#endregion

#region Public virtual members
        /// <summary>
        /// The Dispose function for managed code,
        /// it will clean up the resources of the unmanaged code
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization is fine here because Dispose(false) would release nothing
            // anyway.
            GC.SuppressFinalize(this);
        }
#endregion
#endregion
    }
}
