/*
 * Typed add, remove, get and index-of methods over CollectionBase's list for SeriesAppearance
 * items; GetAppearance casts the stored object back.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DataDynamics.SharpGraph.Graphics;
using Charting2;

namespace Charting2
{
	internal class SeriesAppearanceCollection
		: CollectionBase
	{
		public int AddAppearance(SeriesAppearance anObject){
			return base.List.Add(anObject);}
		public void RemoveAppearance(SeriesAppearance anObject){
			base.List.Remove(anObject);}
		public SeriesAppearance GetAppearance(int index){
			return (SeriesAppearance)base.List[index];}
		public int IndexOfAppearance(SeriesAppearance value){
			return base.List.IndexOf(value);}
	}
}
