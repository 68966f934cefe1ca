/*
 * Contract that creates a new ProviderStatus for a timestamp and has a separate Flush call.
 */
using System;
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Service.Core.ProviderStatusAggregate
{
    public interface IProviderStatusRecordFactory
    {
        ProviderStatus CreateNewProviderStatus(DateTime timeStamp);
        void Flush();
    }
}
