/*
 * Wraps one VehiclesResultContract as GetVehiclesResult, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetVehiclesResultInternal
    {
         public  VehiclesResultContract GetVehiclesResult = default(VehiclesResultContract);
    }
}
