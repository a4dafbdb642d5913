using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations.LayeredTypes;


namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig {
	/// <summary>
	/// Информация для типа, который не был найден в текущем проекте;
	/// </summary>
	public class OriginalTypeInfoNotFoundInCurrentProject {
		public string TypeName { get; set; }
		/// <summary>
		/// Family name has no setter and is fixed at construction, while the other fields may be
		/// changed later and can drift from the source they were copied from.
		/// </summary>
		public string TypeFamilyName { get; }
		public string TypeUID { get; set; }
		public double Width { get; set; }
		public double Depth { get; set; }

		/// <summary>
		/// Создание инфмации о типе больки для вставки в профиль проема;
		/// </summary>
		/// <param name="commonTypeInfo">Информация о типе</param>
		public OriginalTypeInfoNotFoundInCurrentProject ( CommonTypeInfoBase commonTypeInfo ) {
			TypeName = commonTypeInfo.TypeName;
			TypeFamilyName = commonTypeInfo.TypeFamilyName;
			TypeUID = commonTypeInfo.TypeUID;
			Width = commonTypeInfo.Width;
			Depth = commonTypeInfo.Depth;
		}
		/// <summary>
		/// Создание инфмации о типе больки для вставки в профиль проема;
		/// </summary>
		/// <param name="commonTypeInfo">Информация о типе</param>
		public OriginalTypeInfoNotFoundInCurrentProject ( EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations.LayeredTypes.SerializedType commonTypeInfo ) {
			TypeName = commonTypeInfo.TypeName;
			TypeFamilyName = commonTypeInfo.TypeFamilyName;
			TypeUID = commonTypeInfo.TypeUID;
			Width = commonTypeInfo.Width;
			Depth = commonTypeInfo.Depth;
		}
		/// <summary>
		/// Создание инфмации о типе больки для вставки в профиль проема;
		/// </summary>
		public OriginalTypeInfoNotFoundInCurrentProject ( string typeFamilyName, string typeName, string typeUid, double width, double depth ) {
			// Parameter order is family first, then type name; swapping the two strings compiles
			// but breaks later matching.
			TypeFamilyName = typeFamilyName;
			TypeName = typeName;
			TypeUID = typeUid;
			Width = width;
			Depth = depth;
		}

		/// <summary>
		/// Проверка что объект равен текущему;
		/// </summary>
		/// <param name="commonTypeInfo">Информация о типе</param>
		public bool IsEqaulTo ( CommonTypeInfoBase commonTypeInfo ) {
			// Match uses family, type name and unique id only; width and depth are ignored, so two
			// records differing only in size count as equal. Strings compare by ordinal value, so
			// case must agree.
			return commonTypeInfo != null && commonTypeInfo.TypeName == TypeName && commonTypeInfo.TypeFamilyName == TypeFamilyName && commonTypeInfo.TypeUID == TypeUID;
		}
		/// <summary>
		/// Проверка что объект равен текущему;
		/// </summary>
		/// <param name="commonTypeInfo">Информация о типе</param>
		public bool IsEqaulTo ( EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations.LayeredTypes.SerializedType commonTypeInfo ) {
			// Same rule as the overload above, so both sources of type information match a record
			// in the same way.
			return commonTypeInfo != null && commonTypeInfo.TypeName == TypeName && commonTypeInfo.TypeFamilyName == TypeFamilyName && commonTypeInfo.TypeUID == TypeUID;
		}
	}
}
