/*
 * Stores the vertical-hole settings and five lists of hole instances, and gathers the beams of
 * every hole's created segment across those lists. Assigning settings, through the property or the
 * constructor, also initializes additional tabs, and any exception there is swallowed.
 * VerticalHoleInstance ties a hole to its host and stud segments and to the segment made for it.
 */
using System.Collections.Generic;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.VerticalHoles {

	public class VerticalHolesManager {
		private FaceBasedObjects.VerticalHolesInfo _vertHoleSettings;

		public FaceBasedObjects.VerticalHolesInfo VertHoleSettings {
			get => _vertHoleSettings;
			// The flags come from StudsType: DetailsOnHorizontal gives (true, false),
			// DetailsOnStud gives (false, true), and any other type gives both false. The value is
			// stored before initialization, so it stays set even if InitAdditionalTabs throws.
			set {
				_vertHoleSettings = value;
				try {
					_vertHoleSettings.InitAdditionalTabs(_vertHoleSettings.StudsType == Classes.Mark.StudType.DetailsOnHorizontal,
														 _vertHoleSettings.StudsType == Classes.Mark.StudType.DetailsOnStud);
				} catch { }
			}
		}

		public List<VerticalHoleInstance> Holes { get; set; } = new List<VerticalHoleInstance>();
		public List<VerticalHoleInstance> Holes1 { get; set; } = new List<VerticalHoleInstance>();
		public List<VerticalHoleInstance> Holes2 { get; set; } = new List<VerticalHoleInstance>();
		public List<VerticalHoleInstance> Holes3 { get; set; } = new List<VerticalHoleInstance>();
		public List<VerticalHoleInstance> Holes4 { get; set; } = new List<VerticalHoleInstance>();

		public VerticalHolesManager() { }

		/// <summary>
		/// Here the caller supplies both flags directly instead of deriving them from StudsType.
		/// </summary>
		public VerticalHolesManager(FaceBasedObjects.VerticalHolesInfo verticalHolesInfo, bool isDetailsOnHorizontal, bool isDetailsOnStud) {
			_vertHoleSettings = verticalHolesInfo;
			try {
				_vertHoleSettings.InitAdditionalTabs(isDetailsOnHorizontal, isDetailsOnStud);
			} catch { }
		}

		/// <summary>
		/// Lists are read in order Holes, Holes1 to Holes4, and duplicates are kept. A null list is
		/// skipped, but an exception from any hole ends the loop and returns only the beams
		/// gathered before it.
		/// </summary>
		public List<Autodesk.Revit.DB.FamilyInstance> GetAllBeams(Autodesk.Revit.DB.Document doc) {
			var allBeams = new List<Autodesk.Revit.DB.FamilyInstance>();
			try {
				Holes?.ForEach(x => allBeams.AddRange(x.CreatedSegment.GetAllBeams(doc)));
				Holes1?.ForEach(x => allBeams.AddRange(x.CreatedSegment.GetAllBeams(doc)));
				Holes2?.ForEach(x => allBeams.AddRange(x.CreatedSegment.GetAllBeams(doc)));
				Holes3?.ForEach(x => allBeams.AddRange(x.CreatedSegment.GetAllBeams(doc)));
				Holes4?.ForEach(x => allBeams.AddRange(x.CreatedSegment.GetAllBeams(doc)));
			} catch { }
			return allBeams;
		}
	}

	public class VerticalHoleInstance {
		public VerticalHoleHostType HostedOn { get => hostedOn; set => hostedOn = value; }
		public LineBeamAndSegmentUID HostSegment { get => _hostSegment; set => _hostSegment = value; }
		public LineBeamAndSegmentUID StartStudSegment { get => _startStudSegment; set => _startStudSegment = value; }
		public LineBeamAndSegmentUID EndStudSegment { get => _endStudSegment; set => _endStudSegment = value; }
		public FrameSegment CreatedSegment { get => createdSegment; set => createdSegment = value; }

		private LineBeamAndSegmentUID _hostSegment;
		private LineBeamAndSegmentUID _startStudSegment;
		private LineBeamAndSegmentUID _endStudSegment;
		private FaceBasedObjects.OffsetFromType _offsetFrom;

		private FrameSegment createdSegment;
		private VerticalHoleHostType hostedOn;
	}

}
