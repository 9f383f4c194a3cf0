namespace Snippets
{
	//! The banner manager of this build: AdvertManager3Base over the networks Initialization registers (AdMob, Dorraren ads).
	internal class AdvertManager3 : AdvertManager3Base
	{
		public AdvertManager3(ref AdvertManagerConfiguration _cfg) : base(_cfg)
		{
		}
	}
}
