/*
 * Holds model references in public fields only, with no loading logic of its own.
 */
using Snippets;

namespace TordeNo
{
    //! The 3D models that ThreadLoading loads.
    class GameModels
    {
        public DorrarenModel player;
        public DorrarenModel zombie1;
        public DorrarenModel mummy1;
        /// <summary>
        /// Each trooper kind has a weapon model beside its body model.
        /// </summary>
        public DorrarenModel trooper1, trooper1weapon;
        public DorrarenModel trooper2, trooper2weapon;
        public DorrarenModel hostage1;
        public DorrarenModel zombieGeneratorModel, mummyGeneratorModel;
        public DorrarenModel ceilingLight, stairs, estanteria;
    }
}
