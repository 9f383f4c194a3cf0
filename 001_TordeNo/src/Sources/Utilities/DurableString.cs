namespace TordeNo
{
	//problema: redibujar un MapString cada frame es bastant lent, pero redibujer un string per el marcador es necessari
	//solucio: redibujar un string cada cop que la variable de referencia canvii
	//   etc.  per el temps que queda també es lent, aixi que durable string
	
	class DurableString
	{
		int lastValue;
		
		public string currentString = "0";
		
		/// <summary>
		/// The string is rebuilt only on change; lastValue starts at 0, matching "0".
		/// </summary>
		public void update(int value)
		{
			if (value == lastValue)
				return;
				
			lastValue = value;
			currentString = value.ToString();
		}
	}
	
}
