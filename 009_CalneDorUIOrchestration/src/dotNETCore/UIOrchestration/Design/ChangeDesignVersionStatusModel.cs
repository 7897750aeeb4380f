/*
 * Holds the design version to change, fixed at construction, and the new status chosen in the
 * form.
 */
namespace CalneDor.UIOrchestration.Design
{
	public class ChangeDesignVersionStatusModel
	{
		public ChangeDesignVersionStatusModel(int designVersionId)
		{
			DesignVersionId = designVersionId;
		}

		public int DesignVersionId { get; private set; }

		public short NewDesignVersionStatusId { get; set; }
	}
}
