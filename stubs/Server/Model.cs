// Stand-in backend server replacement: the server's own model, shaped like the JSON the app's DTOs
// (LanreRo.Core */Contract/Dto) read and write. Enums are matched by name; their numbers are what
// goes over the wire (Newtonsoft default), so they follow the app's enum order.

namespace Stubs.Server
{
	public enum ResultStatus { OK, ValidationError, Error }
	public enum UserRole { NutritionAdvisor, FLM, SLM, Agent, Admin }
	public enum UserStatus { New, Active, Inactive }
	public enum ReportStatus { Inactive, Active, Draft, Complete, Deleted, SUBMITTED = Complete }
	public enum TemplateStatus { Inactive, Active }
	public enum TemplateType { Survey, Report }
	public enum ReportFieldGroupType { Before, Skill, After }
	public enum ReportFieldType
	{
		SingleLine, MultiLine, WholeNumber, Decimal, ActionPlan, Date, DateRange, DropDown, CheckBoxList, RadioButtonList,
		DropDownWithOptions, CheckBoxListWithOptions, RadioButtonListWithOptions, Time, Title, Otp, GpsTag, CheckBox, SubTitle,
		NumberedList, TitleStandard, TitleHeading
	}
	public enum ReportFieldConstraintType { Visible, Mandatory }
	public enum ReportFieldOperator { EqualTo, GreaterThan, LessThan, GreaterThanEqualTo, LessThanEqualTo, Contains, EndsWith, StartsWith, IsEmpty, IsNotEmpty }
	public enum ReportFieldValueType { Integer, String, Double, Date }
	public enum MediaType { Image, ExternalImage, Audio, Video, ExternalLink, YouTube }
	public enum MessageType { UserRegister, UserLogin, Screenshot, NewOrder }
	public enum MessageStatus { New, Read, Removed }

	public class RoleDto { public Guid Id; public string Name; public Guid? ParentId; public Guid TenantId; }

	public class UserDto
	{
		public Guid Id; public string Name; public string Email; public string Username; public string Password; public Guid TenantId;
		public UserDto Parent; public UserRole Role; public Guid? RoleId; public RoleDto UserRole; public UserStatus Status;
		public Dictionary<string, bool> Permissions = new();
	}

	public class VersionDto
	{
		public Guid Id; public string Version; public bool Mandatory; public int Sorder;
		public string AndroidUrl; public string IosUrl; public string UwpUrl; public ResultStatus ResultStatus;
	}

	public class ReportTemplateDto
	{
		public Guid Id; public string Label; public List<ReportFieldGroupDto> Groups = new(); public TemplateStatus Status;
		public Guid TenantId; public string Filename; public int Sorder; public TemplateType Type;
	}

	public class ReportFieldGroupDto
	{
		public Guid Id; public ReportFieldGroupType Type; public int Sorder; public string Name;
		public List<ReportFieldDto> Fields = new(); public List<ReportCategoryDto> Categories = new();
	}

	public class ReportFieldDto
	{
		public Guid Id; public ReportFieldType Type; public string Label; public bool Mandatory; public int Sorder;
		public List<string> Values = new(); public string Value; public int Status;
		public List<ReportFieldConstraintDto> Constraints = new(); public List<ReportFieldValidationDto> Validations = new();
		public List<MediaDto> Medias = new();
	}

	public class ReportFieldConstraintDto
	{
		public Guid Id; public ReportFieldConstraintType Type; public Guid ReportField; public Guid? DependentOnId;
		public ReportFieldOperator? Operator; public ReportFieldValueType? ValueType; public string Value;
	}

	public class ReportFieldValidationDto { public Guid Id; public ReportFieldOperator Operator; public ReportFieldValueType ValueType; public string Value; }
	public class MediaDto { public Guid Id; public MediaType Type; public string Url; }
	public class ReportCategoryDto { public Guid Id; public string Name; public int Sorder; public List<ReportSkillDto> Skills = new(); public Guid TemplateId; }
	public class ReportSkillDto { public Guid Id; public string Text; public int Sorder; public List<ReportSkillLevelDto> SkillLevels = new(); }

	public class ReportSkillLevelDto
	{
		public Guid Id; public string Text; public ReportSkillLevelInfoDto LevelInfo = new(); public string ForeColor; public string BackColor;
		public float? Score; public int Sorder; public bool Selected; public string SelectedImage; public string DeselectedImage;
		// The app's SkillLevelScore: LevelInfo.Score, else Score, else 0, to two decimals.
		public float LevelScore() => (float)Math.Round(LevelInfo?.Score ?? Score ?? 0, 2);
	}

	public class ReportSkillLevelInfoDto { public Guid Id; public string Text; public float? Score; }
	public class ReportTemplateRoleDto { public Guid Id; public ReportTemplateDto Template; public RoleDto AuthorRole; public List<RoleDto> UserRoles = new(); }

	public class ReportCompleteDto
	{
		public Guid Id; public DateTime CreatedDate; public DateTime ModifiedDate; public UserDto Author; public UserDto User;
		public float Score; public float MaxScore; public ReportStatus Status; public double? Latitude; public double? Longitude;
		public ReportTemplateDto Template; public bool AllowDelete; public bool AllowEdit;
	}

	public class MessageDto { public Guid Id; public DateTime CreatedDate; public DateTime ModifiedDate; public UserDto User; public MessageType Type; public string Message; public MessageStatus Status; }

	// Request bodies the delegates build as anonymous objects or DTOs.
	public class LoginDto { public string Username; public string Password; public string PasswordHash; }
	public class UserListRequest { public Guid TenantId; public UserDto Parent; }
	public class ReportSearchDto { public bool IsSync; public DateTime? CreatedDate; public UserDto Author; }
	public class ReportDetailRequest { public Guid Id; public UserDto User; public ReportTemplateDto CustomTemplate; }
	public class SendMessageRequest { public string Phonenumber; public string Otp; }
	public class MessageListRequest { public DateTime? From; public bool IsSync; public bool UseFilter; public int Offset; public int Count; }
	public class IdRequest { public Guid Id; }

	public class ServerData
	{
		public VersionDto RequiredVersion = new();
		public List<RoleDto> Roles = new();
		public List<UserDto> Users = new();
		public List<ReportTemplateDto> Templates = new();
		public List<ReportTemplateRoleDto> TemplateRoles = new();
		public List<ReportCompleteDto> Reports = new();
		public List<MessageDto> Messages = new();
	}
}
