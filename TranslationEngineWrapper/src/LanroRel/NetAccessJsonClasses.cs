/*
 * Property shapes for two JSON translation replies: a nested data/translations/translatedText form
 * and a flat from/to/tgt_text form. Each holds translated text for whatever code deserializes
 * them.
 */
using System.Collections.Generic;
using System.Linq;

namespace LanroRel
{
	//"{\"data\": {\"translations\": [{\"translatedText\": \"アラートからダウンロードドキュメントをスキャンする\"}]}}"
	public class TranslatedJsonData
	{
		public Data Data { get; set; }
	}
	public class Data
	{
		public List<Translation> Translations { get; set; }
	}
	public class Translation
	{
		public string TranslatedText { get; set; }
	}

	// {"from":"ja","to":"en","tgt_text":"..."}
	public class NiuTranslatedJsonData
	{
		public string from { get; set; }
		public string to { get; set; }
		public string tgt_text { get; set; }
	}
}
