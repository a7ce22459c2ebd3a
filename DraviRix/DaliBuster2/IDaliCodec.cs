/*
 * Declares a two-value DALI polarity enum and an interface of unsigned timing and stop-condition
 * settings for the DALI encoder and decoder.
 */
using System.Net.NetworkInformation;

namespace DraviRix.DaliBuster2
{
    public enum DaliPolarity
    {
        Positive = 0,
        Negative = 1
    }

	/// <summary>
	/// Gives you control of the Dali-Encoder and Dali-Decoder
	/// </summary>
	public interface IDaliCodec
	{
		uint DecoderTe { get; set; }            
		uint DecoderMinTe { get; set; }         
		uint DecoderMaxTe { get; set; }         
		uint DecoderMin2Te { get; set; }        
		uint DecoderMax2Te { get; set; }        
		uint EncoderTe { get; set; }            
        uint StopCondition { get; set; }
	}
}
