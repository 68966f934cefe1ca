/*
 * Registers AutoMapper maps from validation and license validation exceptions to their fault
 * types, then sets up the exception manager to log by default and to turn those two exception
 * types into their matching faults, with a simple fault provider for all other exceptions.
 */
using Velraren.Zalrivo.Util.Exceptions;
using Velraren.Zalrivo.Model.Faults;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.Validation;

using AutoMapper;

namespace Velraren.Zalrivo.Service.Core
{
    public static class ExceptionConfiguration
    {
        public static void Configure()
        {
            // set the mapping exceptions to faults
            Mapper.Initialize(cfg =>
                {
                    // The static Mapper.Initialize replaces any earlier AutoMapper configuration,
                    // so any other maps must be added inside this same call.
                    cfg.CreateMap<ValidationException, ValidationFault>();
                    cfg.CreateMap<LicenseValidationException, LicenseValidationFault>();
                });

            ExceptionManager.Configure()
                            .SetDefaultHandler(new LogExceptionHandler())
                            .SetDefaultFaultProvider(new SimpleFaultProvider())
                            .AddFaultProvider<ValidationException>(new MappingFaultProvider<ValidationException, ValidationFault>())
                            .AddFaultProvider<LicenseValidationException>(new MappingFaultProvider<LicenseValidationException, LicenseValidationFault>());
        }
    }
}
