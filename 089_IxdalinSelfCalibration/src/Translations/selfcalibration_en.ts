<?xml version="1.0" encoding="utf-8"?>
<!DOCTYPE TS>
<TS version="2.0" language="en">
<context>
    <name>MainWindow</name>
    <message>
        <source>unitOfMeasurement</source>
        <translation>metric</translation>
    </message>
    <message>
        <source>m</source>
        <translation>m</translation>
    </message>
</context>
</TS>
