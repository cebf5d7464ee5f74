/*
 * Copies arrays between .NET and a script engine through a late-bound JS layer, using length,
 * getArrayAt, createArray and setArrayAt one element per call.
 */
namespace SiteHawkPCTool.Reports.JSApi
{
    public static class JSArrayConverter
    {
        public static object[] FromJSArray(dynamic jsLayer, dynamic array)
        {
            var list = new object[array.length];

            // An empty script array yields an empty object[] without calling the layer.
            for (int i = 0; i < list.Length; i++)
                list[i] = jsLayer.getArrayAt(array, i);

            return list;
        }

        /// <summary>
        /// Declared as an extension on object, so any value can call it; the result is whatever
        /// createArray returned, filled in place.
        /// </summary>
        public static dynamic ToJSArray(this object jsLayer, object[] array)
        {
            dynamic layer = jsLayer;
            var jsArray = layer.createArray(array.Length);

            for (int i = 0; i < array.Length; i++)
                layer.setArrayAt(jsArray, i, array[i]);

            return jsArray;
        }
    }
}
