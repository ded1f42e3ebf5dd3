/*
 * Loads the degree master table in Awake from the Resources text asset Jsons/degree_master and
 * serves it as DegreeMaster records. The JSON is an array whose elements supply id, title, an
 * integer value, description and a type string. Callers either read the whole table as a copy or
 * look up one record by id.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;

namespace PribeVia
{
	public class GrowMasterService : Tack.SingletonMonoBehaviour<GrowMasterService>
	{
		public class DegreeMaster
		{
			public enum TYPE {
				FOOD,
				CAPTURE,
				CONTINUE,
				SIZE,
				DAYS,
			}

			public string id;
			public string title;
			public TYPE type;
			public int value;
			public string description;
		}

		private List<DegreeMaster> degreeMasterList = new List<DegreeMaster>();

		private void Awake()
		{
			_initDegreeMasterList();
		}

		public List<DegreeMaster> getDegreeMasterList()
		{
			// A new list is returned so callers cannot change the table itself, though the
			// DegreeMaster objects are shared with it.
			return new List<DegreeMaster>(degreeMasterList);
		}

		public DegreeMaster getDegreeMasterFromId(string id)
		{
			if(string.IsNullOrEmpty(id)) {
				return null;
			}

			// First throws InvalidOperationException when no record has this id; a null or empty
			// id returns null instead.
			return degreeMasterList.Where(d => d.id == id).First();
		}

		private void _initDegreeMasterList()
		{
			var src = Resources.Load<TextAsset>("Jsons/degree_master");
			var jsonStr = src.text;
			JSONNode json = JSON.Parse(jsonStr);
			for(var i=0; i<json.Count; i++) {
				var master = new DegreeMaster();
				var elem = json[i];
				master.id = elem["id"].Value;
				master.title = elem["title"].Value;
				master.value = elem["value"].AsInt;
				master.description = elem["description"].Value;
				// A type string outside these five leaves type at its default value, FOOD, which
				// is the first enum member.
				switch(elem["type"].Value) {
					case "food":
						master.type = DegreeMaster.TYPE.FOOD;
						break;
					case "capture":
						master.type = DegreeMaster.TYPE.CAPTURE;
						break;
					case "continue":
						master.type = DegreeMaster.TYPE.CONTINUE;
						break;
					case "size":
						master.type = DegreeMaster.TYPE.SIZE;
						break;
					case "days":
						master.type = DegreeMaster.TYPE.DAYS;
						break;
				}
				degreeMasterList.Add(master);
			}
		}
	}
}
