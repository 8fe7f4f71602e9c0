/*
 * Serializable record of a product's name, id and whether it is consumable.
 */
using System;
using UnityEngine;

namespace Sdkbox
{
	[Serializable]
	public struct ProductDescription
	{
		public string name;
		public string id;
		public bool consumable;
	}
}
