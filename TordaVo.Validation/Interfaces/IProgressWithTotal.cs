/*
 * A progress reporter that can also be told the expected total.
 */
using System;

namespace TordaVo.Validation.Interfaces
{
    public interface IProgressWithTotal<in T> : IProgress<T>
    {
        void SetTotal(T totalNumber);
    }
}
