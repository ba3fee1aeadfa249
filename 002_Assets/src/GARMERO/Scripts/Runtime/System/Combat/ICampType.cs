/*
 * Exposes an object's camp and tag, with calls to reset or set the camp.
 */
namespace GARMERO.Combat
{
    public interface ICampType : IInterface
    {
        CampType CampType{ get; set; }
        CampTag CampTag { get; set; }

        /// <summary>
        /// The camp argument is optional and defaults to null; the call returns a CampType.
        /// </summary>
        CampType ResetCampType(CampType? campType = null);
        void SetCampType(CampType campType);
    }
}
