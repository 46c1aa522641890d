/*
 * Named value sets for tachograph data: validation outcomes, driver activity, crew and card slot,
 * control flags, daily work period markers, event and fault codes, issuing nations and specific
 * conditions. Several of them are built straight from single data bytes, as TA_FaultData does with
 * TA_EventFaultType and TA_Vehicle does with TA_Nation, so their numbers must match the coded
 * values in the file.
 */
using System;

namespace Tachograph
{
	/// <summary>
	///  результат проверки DDD
	/// </summary>
	public enum DDDValidation
	{
		/// <summary>
		/// Всё ок
		/// </summary>
		OK = 0,
		/// <summary>
		/// Нарушена структура DDD
		/// </summary>
		InvalidStructure,
		/// <summary>
		/// Нарушена подпись файла
		/// </summary>
		InvalidSign,
		/// <summary>
		/// Неверный серт карты или цифровой подписи
		/// </summary>
		InvalidCertificate,
	}
	/// <summary>
	/// Тип активности
	/// </summary>
	public enum TA_ActivityType
	{
		/// <summary>
		/// The four activities take 0 to 3 in declared order, so inserting or reordering members
		/// changes what each stored value maps to.
		/// </summary>
		BreakRest = 0,
		Available,
		Work,
		Driving,
	}
	/// <summary>
	/// Состав экипажа
	/// </summary>
	public enum TA_CardActivityDriver
	{
		/// <summary>
		/// Unknown is 0 so an unset value reads as unknown; CalculateActivities stores this enum as
		/// a plain int, so its numbers reach callers directly.
		/// </summary>
		Unknown = 0,
		Single,
		Crew,
	}
	/// <summary>
	/// Слот карты
	/// </summary>
	public enum TA_CardActivitySlot
	{
		/// <summary>
		/// Unknown is 0 as the default; CalculateActivities also copies the slot out as a plain
		/// int.
		/// </summary>
		Unknown = 0,
		Driver,
		Codriver,
	}
	/// <summary>
	/// Each member is one of the top four bits of a 16-bit value, so they combine: 0x8000 | 0x2000
	/// = 0xA000 means card downloaded and printing.
	/// </summary>
	[Flags]
	public enum TA_ControlType
	{
		CardDownloaded = 0x8000,
		VU_Downloaded = 0x4000,
		Printing = 0x2000,
		DisplayUsed = 0x1000,
	}
	/// <summary>
	/// Explicit codes 0x00 to 0x05 pair each begin or insert with the end or removal one above it.
	/// </summary>
	public enum TA_DailyWorkPeriod
	{
		/// <summary>
		/// Card inserted
		/// </summary>
		CardInserted = 0x00,
		/// <summary>
		/// Card removed
		/// </summary>
		CardRemoved = 0x01,
		/// <summary>
		/// Manual period begin
		/// </summary>
		ManualBegin = 0x02,
		/// <summary>
		/// Manual period end
		/// </summary>
		ManualEnd = 0x03,
		/// <summary>
		/// Automatic period begin
		/// </summary>
		AutoBegin = 0x04,
		/// <summary>
		/// Automatic period end
		/// </summary>
		AutoEnd = 0x05
	}
	/// <summary>
	/// The high nibble picks the group: 0x0_ events, 0x1_ unit faults, 0x2_ sensor, 0x3_ control
	/// device, 0x4_ card. A byte without a named member still casts to an unnamed value.
	/// </summary>
	public enum TA_EventFaultType
	{
		// Events
		GeneralEvent = 0x00,
		NonValidCard = 0x01,
		CardConflict = 0x02,
		TimeOverlap = 0x03,
		DrivingWithoutCard = 0x04,
		CardInsertWhileDriving = 0x05,
		SessionNotClosed = 0x06,
		OverSpeeding = 0x07,
		PowerInterrupted = 0x08,
		MotionDataError = 0x09,
		/// <summary>
		/// The RFU entries fill every group to sixteen codes, so each byte in 0x00 to 0x4F has a
		/// name.
		/// </summary>
		RFU_0xA = 0x0A,
		RFU_0xB = 0x0B,
		RFU_0xC = 0x0C,
		RFU_0xD = 0x0D,
		RFU_0xE = 0x0E,
		RFU_0xF = 0x0F,
		// VU Faults
		VU_GeneralError = 0x10,
		VU_MotionSensorAuthError = 0x11,
		VU_CardAuthError = 0x12,
		VU_MotionSensorUnauthChange = 0x13,
		VU_CardIntegrityError = 0x14,
		VU_UserDataIntegrityError = 0x15,
		VU_DataTransferError = 0x16,
		VU_CaseOpening = 0x17,
		VU_HardwareSabotage = 0x18,
		VU_RFU_0x19 = 0x19,
		VU_RFU_0x1A = 0x1A,
		VU_RFU_0x1B = 0x1B,
		VU_RFU_0x1C = 0x1C,
		VU_RFU_0x1D = 0x1D,
		VU_RFU_0x1E = 0x1E,
		VU_RFU_0x1F = 0x1F,
		// Sensor faults
		SENS_GeneralError = 0x20,
		SENS_AuthFailure = 0x21,
		SENS_StoredDataError = 0x22,
		SENS_DataTransferError = 0x23,
		SENS_CaseOpening = 0x24,
		SENS_HardwareSabotage = 0x25,
		SENS_RFU_0x26 = 0x26,
		SENS_RFU_0x27 = 0x27,
		SENS_RFU_0x28 = 0x28,
		SENS_RFU_0x29 = 0x29,
		SENS_RFU_0x2A = 0x2A,
		SENS_RFU_0x2B = 0x2B,
		SENS_RFU_0x2C = 0x2C,
		SENS_RFU_0x2D = 0x2D,
		SENS_RFU_0x2E = 0x2E,
		SENS_RFU_0x2F = 0x2F,
		// Control device faults
		CD_GeneralError = 0x30,
		CD_VU_Fault = 0x31,
		CD_PrinterFault = 0x32,
		CD_DisplayFault = 0x33,
		CD_DownloadingFault = 0x34,
		CD_SensorFault = 0x35,
		CD_RFU_0x36 = 0x36,
		CD_RFU_0x37 = 0x37,
		CD_RFU_0x38 = 0x38,
		CD_RFU_0x39 = 0x39,
		CD_RFU_0x3A = 0x3A,
		CD_RFU_0x3B = 0x3B,
		CD_RFU_0x3C = 0x3C,
		CD_RFU_0x3D = 0x3D,
		CD_RFU_0x3E = 0x3E,
		CD_RFU_0x3F = 0x3F,
		// Card faults
		CARD_Error = 0x40,
		CARD_Error_RFU_0x41 = 0x41,
		CARD_Error_RFU_0x42 = 0x42,
		CARD_Error_RFU_0x43 = 0x43,
		CARD_Error_RFU_0x44 = 0x44,
		CARD_Error_RFU_0x45 = 0x45,
		CARD_Error_RFU_0x46 = 0x46,
		CARD_Error_RFU_0x47 = 0x47,
		CARD_Error_RFU_0x48 = 0x48,
		CARD_Error_RFU_0x49 = 0x49,
		CARD_Error_RFU_0x4A = 0x4A,
		CARD_Error_RFU_0x4B = 0x4B,
		CARD_Error_RFU_0x4C = 0x4C,
		CARD_Error_RFU_0x4D = 0x4D,
		CARD_Error_RFU_0x4E = 0x4E,
		CARD_Error_RFU_0x4F = 0x4F
	}
	/// <summary>
	/// 0x1F has no member, and bytes above 0x33 other than 253 to 255 give unnamed values.
	/// </summary>
	public enum TA_Nation
	{
		None = 0x00,
		Austria = 0x01,
		Albania = 0x02,
		Andorra = 0x03,
		Armenia = 0x04,
		Azerbaijan = 0x05,
		Belgium = 0x06,
		Bulgaria = 0x07,
		Bosnia = 0x08,
		Belarus = 0x09,
		Switzerland = 0x0A,
		Cyprus = 0x0B,
		Czech = 0x0C,
		Germany = 0x0D,
		Denmark = 0x0E,
		Spain = 0x0F,
		Estonia = 0x10,
		France = 0x11,
		Finland = 0x12,
		Liechtenstein = 0x13,
		FaeroeIslands = 0x14,
		UK = 0x15,
		Georgia = 0x16,
		Greece = 0x17,
		Hungary = 0x18,
		Croatia = 0x19,
		Italy = 0x1A,
		Ireland = 0x1B,
		Iceland = 0x1C,
		Kazakhstan = 0x1D,
		Luxembourd = 0x1E,
		//NOT USING
		Latvia = 0x20,
		Malta = 0x21,
		Monaco = 0x22,
		Moldova = 0x23,
		Macedonia = 0x24,
		Norway = 0x25,
		Netherlands = 0x26,
		Portugal = 0x27,
		Poland = 0x28,
		Romania = 0x29,
		SanMarino = 0x2A,
		Russia = 0x2B,
		Sweden = 0x2C,
		Slovakia = 0x2D,
		Slovenia = 0x2E,
		Turkmenistan = 0x2F,
		Turkey = 0x30,
		Ukraine = 0x31,
		Vatican = 0x32,
		Serbia = 0x33,
		/// <summary>
		/// These three sit far above the country run and never collide with it.
		/// </summary>
		EuropeanCommunity = 253,
		Europe = 254,
		World = 255
	}
	/// <summary>
	/// Values 0x01 and 0x02 mark the begin and end of one span.
	/// </summary>
	public enum TA_SpecificConditionType
	{
		None = 0x00,
		OutOfScopeBegin = 0x01,
		OutOfScopeEnd = 0x02,
		FerryTrainCrossing = 0x03
	}
}
