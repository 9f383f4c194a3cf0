/*
 * Pairs an ammo type with an amount; both constructors leave amount at zero, and the parameterless
 * one sets type to None.
 */
using Snippets;

namespace TordeNo
{
	//*******************************************************************************
	public class AmmoInfo
	{
		//*******************************************************************************
		public AmmoType type;
		public int amount;
		
		public AmmoInfo()
		{
			type = AmmoType.None;
		}
		public AmmoInfo(AmmoType type)
		{
			this.type = type;
		}
	}
}
